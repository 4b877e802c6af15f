// Stand-in for IIS as the server administration library drives it (VideoOS.Server.Admin.Utilities: IisHelper,
// SslHelper). IIS can't be had here: its configuration (websites with their ports, physical paths, applications and
// SSL settings; application pools) is kept in a local XML file, ProgramData\VideoOS\IIS\iis.xml, that these calls
// read and change. An empty file means no websites, as on a machine without IIS sites.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using VideoOS.Common.EnvironmentServices;

namespace VideoOS.Server.Admin.Utilities
{
    public enum IisWebsiteStatus
    {
        Unknown,
        Running,
        Stopped
    }

    public enum AppPoolState
    {
        Unknown,
        Starting,
        Started,
        Stopping,
        Stopped
    }

    public enum IisAction
    {
        Start,
        Stop,
        Iisreset
    }

    public class IisApplication
    {
        public string Path { get; set; }
        public string PhysicalPath { get; set; }
        public bool RequireSsl { get; set; }
    }

    public class IisWebsite
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public IisWebsiteStatus Status { get; set; } = IisWebsiteStatus.Running;
        public int HttpPort { get; set; }
        public int HttpsPort { get; set; }
        public string PhysicalPath { get; set; }
        public string CertificateThumbprint { get; set; }
        public List<IisApplication> Applications { get; set; } = new List<IisApplication>();
    }

    public class IisAppPool
    {
        public string Name { get; set; }
        public AppPoolState State { get; set; } = AppPoolState.Started;
    }

    /// <summary>The IIS configuration kept in the local file.</summary>
    public class IisConfiguration
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(IisConfiguration));
        private static readonly object FileLock = new object();

        public List<IisWebsite> Sites { get; set; } = new List<IisWebsite>();
        public List<IisAppPool> AppPools { get; set; } = new List<IisAppPool>();

        public static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VideoOS", "IIS", "iis.xml");

        /// <summary>Reads the configuration, lets the action change it, and writes it back.</summary>
        public static T Update<T>(Func<IisConfiguration, T> action)
        {
            lock (FileLock)
            {
                IisConfiguration configuration = new IisConfiguration();
                if (File.Exists(FilePath))
                {
                    using (var stream = File.OpenRead(FilePath))
                    {
                        configuration = (IisConfiguration)Serializer.Deserialize(stream);
                    }
                }
                T result = action(configuration);
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                using (var stream = File.Create(FilePath))
                {
                    Serializer.Serialize(stream, configuration);
                }
                return result;
            }
        }

        public IisWebsite Site(string websiteId) =>
            Sites.FirstOrDefault(s => s.Id == websiteId) ?? throw new ArgumentException("IIS has no website with id " + websiteId, nameof(websiteId));
    }

    public class IisHelper
    {
        private const string ServerInstallationKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\VideoOS\Installation\Server";
        private readonly ILog _log;

        public IisHelper() : this(null)
        {
        }

        public IisHelper(ILog log)
        {
            _log = log;
        }

        /// <summary>The id of the website the installer chose for the management server (registry value WebSiteId).</summary>
        public static string GetConfiguredWebsiteId(IRegistryService registryService) =>
            registryService.GetValue(ServerInstallationKey, "WebSiteId", null) as string;

        public static string ConfiguredWebSiteId => GetConfiguredWebsiteId(new RegistryService());

        public static IisWebsite[] GetIisWebsites(ILog log)
        {
            log?.WriteDebugLog("Reading the IIS websites");
            return IisConfiguration.Update(c => c.Sites.ToArray());
        }

        public int GetHttpPort(string websiteId) => IisConfiguration.Update(c => c.Site(websiteId).HttpPort);

        public int GetHttpsPort(string websiteId) => IisConfiguration.Update(c => c.Site(websiteId).HttpsPort);

        /// <summary>The physical folder of an application of the website (its own, or the site's folder plus the path).</summary>
        public string GetPhysicalPath(string websiteId, string applicationPath)
        {
            return IisConfiguration.Update(c =>
            {
                var site = c.Site(websiteId);
                var application = site.Applications.FirstOrDefault(a => string.Equals(a.Path, applicationPath, StringComparison.OrdinalIgnoreCase));
                return application?.PhysicalPath ?? Path.Combine(site.PhysicalPath ?? "", (applicationPath ?? "").TrimStart('/'));
            });
        }

        /// <summary>
        /// Recycling here only marks a pool that is listed in the file as Started, even one that
        /// was Stopped. No worker process is restarted, as IIS does on a recycle.
        /// </summary>
        public AppPoolState RecycleAppPool(string appPoolName)
        {
            _log?.WriteDebugLog("Recycling application pool " + appPoolName);
            return IisConfiguration.Update(c =>
            {
                var pool = c.AppPools.FirstOrDefault(p => p.Name == appPoolName);
                if (pool == null)
                {
                    return AppPoolState.Unknown;
                }
                pool.State = AppPoolState.Started;
                return pool.State;
            });
        }

        public AppPoolState GetAppPoolState(string appPoolName) =>
            IisConfiguration.Update(c => c.AppPools.FirstOrDefault(p => p.Name == appPoolName)?.State ?? AppPoolState.Unknown);

        /// <summary>
        /// Iisreset is handled here exactly like Start: every site and pool in the file is marked
        /// running. Nothing is stopped first and no service restarts, whereas iisreset on a real
        /// machine stops and restarts the IIS services.
        /// </summary>
        public void Control(IisAction action)
        {
            _log?.WriteDebugLog("IIS " + action);
            IisConfiguration.Update(c =>
            {
                var status = action == IisAction.Stop ? IisWebsiteStatus.Stopped : IisWebsiteStatus.Running;
                c.Sites.ForEach(s => s.Status = status);
                c.AppPools.ForEach(p => p.State = action == IisAction.Stop ? AppPoolState.Stopped : AppPoolState.Started);
                return true;
            });
        }
    }

    public enum SslStatusStep
    {
        Unknown,
        CreateSelfSignedCertificate,
        CreateSslCertificateConfiguration,
        DeleteSslCertificateConfiguration,
        CreateSslBinding,
        DeleteSslBinding
    }

    public class SslStatusEventArgs : EventArgs
    {
        public SslStatusEventArgs(SslStatusStep step)
        {
            Step = step;
        }

        public SslStatusStep Step { get; }
    }

    /// <summary>The SSL settings of the websites: certificate binding and "require SSL" of an application.</summary>
    public static class SslHelper
    {
        public static event EventHandler<SslStatusEventArgs> Status;

        public static void SetCertificate(string websiteId, string thumbprint)
        {
            Status?.Invoke(null, new SslStatusEventArgs(SslStatusStep.CreateSslCertificateConfiguration));
            IisConfiguration.Update(c => c.Site(websiteId).CertificateThumbprint = thumbprint);
        }

        public static void EnableSsl(string websiteId, string applicationName) => SetRequireSsl(websiteId, applicationName, true);

        public static void DisableSsl(string websiteId, string applicationName) => SetRequireSsl(websiteId, applicationName, false);

        private static void SetRequireSsl(string websiteId, string applicationName, bool requireSsl)
        {
            Status?.Invoke(null, new SslStatusEventArgs(requireSsl ? SslStatusStep.CreateSslBinding : SslStatusStep.DeleteSslBinding));
            IisConfiguration.Update(c =>
            {
                var site = c.Site(websiteId);
                string path = "/" + applicationName.TrimStart('/');
                var application = site.Applications.FirstOrDefault(a => string.Equals(a.Path, path, StringComparison.OrdinalIgnoreCase));
                if (application == null)
                {
                    site.Applications.Add(application = new IisApplication { Path = path });
                }
                application.RequireSsl = requireSsl;
                return true;
            });
        }
    }
}
