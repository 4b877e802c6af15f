/*
 * Yields the ordered steps that configure the primary node. In order they start services, set up
 * the firewall and the web server password, add optional HTTPS, and configure services. They then
 * define the cluster, install and start the module, and disable checkers around service
 * registration. Last come the membership flag, the license copy and the desktop shortcut. All
 * steps share one Runspace and ILog, and each script step is preceded by a SetLocation step to
 * ConfigurationScriptsPath; scripts are invoked by relative paths such as
 * .\ConfigureWebServer.ps1. Build is an iterator and reads the properties while enumerating, so
 * they must be set before enumeration starts.
 */
using System.Collections.Generic;
using System.IO;
using System.Management.Automation.Runspaces;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class PrimaryNodeConfigurationBuilder : IConfigurationBuilder
    {
        public bool EnableHttps { get; set; }
        public string ConfigurationScriptsPath { get; set; }
        public string SafekitPath { get; set; }
        public string PrimaryNodeAddress { get; set; }
        public string SecondaryNodeAddress { get; set; }
        public string PrimaryNodeName { get; set; }
        public string SecondaryNodeName { get; set; }
        public string HttpsPassword { get; set; }
        public string ModuleName { get; set; }
        public string SqlServerPath { get; set; }
        public string VirtualIp { get; set; }
        public string ServerConfigPath { get; set; }
        public string LicenseFilePath { get; set; }
        public string DesktopShortcutIconName { get; set; }
        public string ServerConfiguratorPath { get; set; }
        public string IdpAddress { get; set; }

        public string WebConsolePassword { get; set; }
        public IProtectionProvider ProtectionProvider { get; set; }

        private Runspace Runspace { get; }
        private ILog Log { get; }

        public PrimaryNodeConfigurationBuilder(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public IEnumerable<IConfigurationStep> Build()
        {
            //Primary Safekit start
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            yield return new StartSafekitServices(Runspace, Log);

            //Primary firewall config
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            // Example: SafekitPath C:\Kit gives C:\Kit\private\bin. The same folder is passed to
            // ConfigureWebServer below.
            yield return new ConfigureFirewall(Runspace, Log)
            {
                PrivateSafekitBinaryFolderPath = Path.Combine(SafekitPath, "private\\bin")
            };

            //Primary web server password encoding

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            // ProtectionProvider must be non-null by the time this step executes, because
            // ConfigureWebServer encodes the password with it then.
            yield return new ConfigureWebServer(Runspace, Log)
            {
                PrivateSafekitBinaryFolderPath = Path.Combine(SafekitPath, "private\\bin"),
                WebConsolePassword = WebConsolePassword,
                ProtectionProvider = ProtectionProvider,
                ServerConfigPath = ServerConfigPath
            };

            //Primary HTTPS configuration

            if (EnableHttps)
            {
                // The HTTPS steps are yielded only when EnableHttps is true. Without it the
                // sequence goes straight to ConfigureServices. The same flag also goes to
                // GetWebConsoleAddress and CreateFailoverDesktopShortcut further down.
                yield return new SetLocation(Runspace, Log)
                {
                    Path = ConfigurationScriptsPath
                };

                yield return new ConfigureHttps(Runspace, Log)
                {
                    SafekitPath = SafekitPath,
                    PrimaryNodeAddress = PrimaryNodeAddress,
                    SecondaryNodeAddress = SecondaryNodeAddress,
                    HttpsPassword = HttpsPassword
                };
            }

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            yield return new ConfigureServices(Runspace, Log);

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            // Example: ConfigurationScriptsPath C:\Scripts gives the cluster definition path
            // C:\Scripts\cluster.xml.
            yield return new ConfigureCluster(Runspace, Log)
            {
                SafekitPath = SafekitPath,
                PrimaryNodeAddress = PrimaryNodeAddress,
                SecondaryNodeAddress = SecondaryNodeAddress,
                PrimaryNodeName = PrimaryNodeName,
                SecondaryNodeName = SecondaryNodeName,
                ClusterXmlPath = Path.Combine(ConfigurationScriptsPath, "cluster.xml")
            };

            //Install the safekit module on the primary safekit
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            yield return new InstallModule(Runspace, Log)
            {
                SafekitPath = SafekitPath,
                ModuleName = ModuleName,
                ConfigurationScriptsPath = ConfigurationScriptsPath
            };

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            yield return new ConfigureAndStartModule(Runspace, Log)
            {
                SafekitPath = SafekitPath,
                ModuleName = ModuleName,
                SecondaryNodeName = SecondaryNodeName,
                SqlServerPath = SqlServerPath,
                VirtualIp = VirtualIp
            };

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            // Checkers are disabled before RegisterServices and enabled again right after it.
            // EnableSafeKitCheckersAndErrorDetection swallows ScriptErrorException, so a failed
            // re-enable does not stop the later steps.
            yield return new DisableSafeKitCheckersAndErrorDetection(Runspace, Log)
            {
                SafekitPath = SafekitPath,
                ModuleName = ModuleName
            };
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            // Without Deconfigure, RegisterServices passes /overridelocalmanagementserver. A
            // non-zero exit code throws RegisterServicesException and ends the sequence there.
            yield return new RegisterServices(Log)
            {
                ServerConfiguratorPath = ServerConfiguratorPath,
                IdpAddress = IdpAddress
            };

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            yield return new EnableSafeKitCheckersAndErrorDetection(Runspace, Log)
            {
                SafekitPath = SafekitPath,
                ModuleName = ModuleName
            };
            //HomeCenter registration
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            // ClusterModuleName is videoosnosql when
            // FailoverConfigurationHelper.IsExternalSqlSetup returns true, and videoos otherwise.
            // It is evaluated when this step is created during enumeration.
            yield return new SetClusterMembershipFlag(Runspace, Log)
            {
                ServerConfigPath = ServerConfigPath,
                IsClusterMember = true,
                ClusterLocalWebserverUriString = WebConsoleHelper.GetWebConsoleAddress(PrimaryNodeAddress, EnableHttps),
                ClusterModuleName = FailoverConfigurationHelper.IsExternalSqlSetup()
                ? "videoosnosql"
                : "videoos"
            };

            // ChangeFailoverLicense returns without copying when LicenseFilePath is null or empty,
            // so a license is optional here.
            yield return new ChangeFailoverLicense(Log, LicenseFilePath, SafekitPath);

            // Example: C:\Scripts and icon.ico give the icon path C:\Scripts\icon.ico, which is
            // written from resources only if it is absent.
            yield return new CreateFailoverDesktopShortcut(EnableHttps, PrimaryNodeAddress, Path.Combine(ConfigurationScriptsPath, DesktopShortcutIconName));
        }
    }
}
