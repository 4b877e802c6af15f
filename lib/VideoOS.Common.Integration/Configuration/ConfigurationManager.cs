using System;
using System.Collections.Generic;

namespace VideoOS.Common.Integration.Configuration
{
    /// <summary>Supplies the configuration dataset a <see cref="ConfigurationManager"/> works on.</summary>
    public interface IConfigurationDataSetLoader
    {
        ConfigurationDataSet Load();
    }

    /// <summary>
    /// A loader for a dataset that is already in memory: it loads nothing by itself, so a manager built on it
    /// keeps exactly the dataset it was given.
    /// </summary>
    public class NoDynamicLoadDatasetLoader : IConfigurationDataSetLoader
    {
        public ConfigurationDataSet Load() => new ConfigurationDataSet();
    }

    /// <summary>A recorder row of the configuration.</summary>
    public class Recorder
    {
        internal Recorder(ConfigurationDataSet.RecorderRow row)
        {
            Id = row.pkid;
            Name = row.name;
        }

        public Guid Id { get; }
        public string Name { get; }
    }

    /// <summary>A service registered with the management server.</summary>
    public class RegisteredServer
    {
        internal RegisteredServer(ConfigurationDataSet.RegisteredServerRow row)
        {
            Id = row.pkid;
            Type = row.type;
            Name = row.name;
            Uri = row.IsNull("uri") ? null : new Uri(row.uri);
            CustomData = row.customdata;
        }

        public Guid Id { get; }
        public Guid Type { get; }
        public string Name { get; }
        public Uri Uri { get; }
        public string CustomData { get; }
    }

    /// <summary>
    /// Typed lookups over a configuration dataset: recorders and registered servers by id.
    /// </summary>
    public class ConfigurationManager : IDisposable
    {
        public ConfigurationManager(IConfigurationDataSetLoader loader) : this(loader.Load(), loader) { }

        public ConfigurationManager(ConfigurationDataSet dataset, IConfigurationDataSetLoader loader)
        {
            Dataset = dataset ?? throw new ArgumentNullException(nameof(dataset));
            Loader = loader;
        }

        public ConfigurationDataSet Dataset { get; private set; }
        public IConfigurationDataSetLoader Loader { get; }

        /// <summary>Recorders by id; the indexer throws KeyNotFoundException for an id the dataset lacks.</summary>
        public IDictionary<Guid, Recorder> Recorders
        {
            get
            {
                var result = new Dictionary<Guid, Recorder>();
                foreach (ConfigurationDataSet.RecorderRow row in Dataset.Recorder.Rows)
                    result[row.pkid] = new Recorder(row);
                return result;
            }
        }

        public IDictionary<Guid, RegisteredServer> RegisteredServers
        {
            get
            {
                var result = new Dictionary<Guid, RegisteredServer>();
                foreach (ConfigurationDataSet.RegisteredServerRow row in Dataset.RegisteredServer.Rows)
                    result[row.pkid] = new RegisteredServer(row);
                return result;
            }
        }

        public void Dispose()
        {
            Dataset = null;
        }
    }
}
