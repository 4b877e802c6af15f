using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace VideoOS.Common.Integration.Configuration
{
    /// <summary>
    /// The recording server's local configuration (RecorderConfig.xml in the recorder's ProgramData folder):
    /// the recorder id, the default media database and the folders derived from them.
    /// </summary>
    public class RecorderConfig
    {
        private static readonly Lazy<RecorderConfig> _instance = new Lazy<RecorderConfig>(() => new RecorderConfig());

        public static RecorderConfig Instance => _instance.Value;

        public RecorderConfig()
        {
            Files = new RecorderFiles();
            Main = new RecorderMainSettings();
            Database = new RecorderDatabaseSettings();
        }

        public RecorderFiles Files { get; }
        public RecorderMainSettings Main { get; }
        public RecorderDatabaseSettings Database { get; }

        /// <summary>Loads <see cref="RecorderFiles.ConfigFilePath"/>.</summary>
        public void LoadXml()
        {
            var doc = new XmlDocument();
            doc.Load(Files.ConfigFilePath);
            LoadXml(doc);
        }

        /// <summary>Reads /recorderconfig/recorder/id, displayname and /recorderconfig/database/database_default/path.</summary>
        public void LoadXml(XmlDocument doc)
        {
            var id = doc.SelectSingleNode("/recorderconfig/recorder/id");
            if (id == null)
                throw new XmlException("The recorder configuration has no /recorderconfig/recorder/id");
            Main.RecorderId = Guid.Parse(id.InnerText.Trim());
            Main.DisplayName = doc.SelectSingleNode("/recorderconfig/recorder/displayname")?.InnerText;
            Database.DefaultPath = doc.SelectSingleNode("/recorderconfig/database/database_default/path")?.InnerText;
        }
    }

    public class RecorderFiles
    {
        private string _configFilePath;

        /// <summary>The install folder of the recording server.</summary>
        public string BaseDirectory { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>RecorderConfig.xml; by default the one the OEM resources name.</summary>
        public string ConfigFilePath
        {
            get => _configFilePath ?? OemResources.Instance.Recorder.ConfigFilePath;
            set => _configFilePath = value;
        }

        /// <summary>The folder holding the cached configuration (instance n uses its subfolder n).</summary>
        public string OfflineDirectory => Path.Combine(Path.GetDirectoryName(ConfigFilePath), "Cache");

        public string ConfigurationDataSetCachePath => Path.Combine(OfflineDirectory, "ConfigurationDataset.xml");
    }

    public class RecorderMainSettings
    {
        public Guid RecorderId { get; set; }
        public string DisplayName { get; set; }
    }

    public class RecorderDatabaseSettings
    {
        /// <summary>The default media database folder.</summary>
        public string DefaultPath { get; set; }
    }
}
