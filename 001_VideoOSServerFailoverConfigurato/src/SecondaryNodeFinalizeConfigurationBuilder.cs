/*
 * Yields the last steps for the secondary node. They set the cluster membership flag with this
 * node's web console address, register services, copy the license and create the desktop shortcut.
 * The properties are read while the caller enumerates, so they must be set first.
 */
using System.Collections.Generic;
using System.IO;
using System.Management.Automation.Runspaces;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class SecondaryNodeFinalizeConfigurationBuilder : IConfigurationBuilder
    {
        public bool EnableHttps { get; set; }
        public string SecondaryNodeAddress { get; set; }
        public string ConfigurationScriptsPath { get; set; }
        public string SafekitPath { get; set; }
        public string ServerConfiguratorPath { get; set; }
        public string ServerConfigPath { get; set; }
        public string IdpAddress { get; set; }
        public string LicenseFilePath { get; set; }
        public string DesktopShortcutIconName { get; set; }
        private Runspace Runspace { get; }
        private ILog Log { get; }

        public SecondaryNodeFinalizeConfigurationBuilder(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public IEnumerable<IConfigurationStep> Build()
        {
            //HomeCenter registration
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            // Uses SecondaryNodeAddress where the primary builder uses PrimaryNodeAddress. The
            // module name choice is the same: videoosnosql for an external SQL setup, and videoos
            // otherwise.
            yield return new SetClusterMembershipFlag(Runspace, Log)
            {
                ServerConfigPath = ServerConfigPath,
                IsClusterMember = true,
                ClusterLocalWebserverUriString = WebConsoleHelper.GetWebConsoleAddress(SecondaryNodeAddress,EnableHttps),
                ClusterModuleName = FailoverConfigurationHelper.IsExternalSqlSetup() ? "videoosnosql" : "videoos"
            };

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            // Runs without Deconfigure, so /overridelocalmanagementserver is passed. Unlike on the
            // primary node, no checker disable or enable steps surround it.
            yield return new RegisterServices(Log)
            {
                ServerConfiguratorPath = ServerConfiguratorPath,
                IdpAddress = IdpAddress
            };


            // Copies nothing when LicenseFilePath is null or empty.
            yield return new ChangeFailoverLicense(Log, LicenseFilePath, SafekitPath);

            // The icon path is ConfigurationScriptsPath joined with DesktopShortcutIconName, as on
            // the primary node.
            yield return new CreateFailoverDesktopShortcut(EnableHttps, SecondaryNodeAddress, Path.Combine(ConfigurationScriptsPath, DesktopShortcutIconName));

        }
    }
}
