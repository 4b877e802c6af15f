/*
 * Yields, in a fixed order, the steps that take a node out of the cluster. Most of them are the
 * configuration steps run again with Deconfigure = true. Between them come a shutdown, the
 * certificate server stop, clearing the membership flag, verification, stopping services, removing
 * the stored password and deleting the shortcut. Most script steps are preceded by a fresh
 * SetLocation step to ConfigurationScriptsPath. Build is an iterator, so each step is created, and
 * its properties are read, only as the caller enumerates. All properties must therefore be set
 * before enumeration starts.
 */
using System.Collections.Generic;
using System.IO;
using System.Management.Automation.Runspaces;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class NodeDeconfigurationBuilder : IConfigurationBuilder
    {
        public string ConfigurationScriptsPath { get; set; }
        public string SafekitPath { get; set; }
        public string ModuleName { get; set; }
        public string ServerConfiguratorPath { get; set; }
        public string ServerConfigPath { get; set; }
        public string IdpAddress { get; set; }
        private Runspace Runspace { get; }
        private ILog Log { get; }

        public NodeDeconfigurationBuilder(Runspace runspace,ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public IEnumerable<IConfigurationStep> Build()
        {
            // The first step runs before any SetLocation step and takes only SafekitPath.
            yield return new ShutdownSafekit()
            {
                SafekitPath = SafekitPath
            };
            yield return new SetLocation(Runspace,Log)
            {
                Path = ConfigurationScriptsPath
            };
            yield return new ConfigureCluster(Runspace,Log)
            {
                SafekitPath = SafekitPath,
                Deconfigure = true
            };
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            yield return new InstallModule(Runspace,Log)
            {
                SafekitPath = SafekitPath,
                ModuleName = ModuleName,
                Deconfigure = true
            };
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            yield return new ConfigureServices(Runspace,Log)
            {
                Deconfigure = true
            };
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            yield return new ConfigureHttps(Runspace, Log)
            {
                SafekitPath = SafekitPath,
                HttpsPassword = "123456",
                Deconfigure = true
            };

            yield return new StopCertificateServer()
            {
                SafekitPath = SafekitPath
            };

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            // A false flag with an empty URI and an empty module name is the opposite of what the
            // primary and secondary finalize builders write.
            yield return new SetClusterMembershipFlag(Runspace, Log)
            {
                ServerConfigPath = ServerConfigPath,
                IsClusterMember = false,
                ClusterLocalWebserverUriString = "",
                ClusterModuleName = ""
            };
            // With Deconfigure set, RegisterServices leaves /overridelocalmanagementserver out of
            // the ServerConfigurator arguments.
            yield return new RegisterServices(Log)
            {
                ServerConfiguratorPath = ServerConfiguratorPath,
                IdpAddress = IdpAddress,
                Deconfigure = true
            };

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            // Example: SafekitPath C:\Kit gives C:\Kit\private\bin, the same folder the
            // configuration builders pass.
            yield return new ConfigureFirewall(Runspace, Log)
            {
                PrivateSafekitBinaryFolderPath = Path.Combine(SafekitPath, "private\\bin"),
                Deconfigure = true
            };
            // Verification runs after all removal steps and before the services are stopped.
            yield return new VerifyDeconfiguration(Log)
            {
                ModuleName = ModuleName,
                SafekitPath = SafekitPath
            };
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            yield return new StopSafekitServices(Runspace, Log);

            // Remove the stored cipher key
            yield return new RemoveStoredPassword(Runspace, Log)
            {
                ServerConfigPath = ServerConfigPath
            };
            // Needs no runspace or location and comes last.
            yield return new DeleteFailoverDesktopShortcut();
        }
    }
}
