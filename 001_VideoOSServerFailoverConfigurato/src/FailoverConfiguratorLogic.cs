/*
 * Sets up a failover node. Each setup method puts paths, addresses and passwords into a
 * configuration builder, opens a PowerShell runspace, records maintenance mode in the shared
 * Settings, and passes the builder to FailoverConfigurationHelper.RunConfigurationSteps, returning
 * its result. The primary, finalize-secondary and deconfigure paths first need the IDP URI, and
 * they return false without running anything if it is null. The three configure paths enter
 * maintenance mode before their steps run. Only Deconfigure clears it, and only when its steps
 * succeed.
 */
using System;
using System.IO;
using System.Management.Automation.Runspaces;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class FailoverConfiguratorLogic
    {
        internal readonly ILog Logger;
        public IServerAccess ServerAccess { get; }
        public IProtectionProvider ProtectionProvider { get; }

        /// <summary>
        /// Loaded once in the constructor. The maintenance-mode methods change this instance and
        /// then call Save, so replacing it changes what later saves write.
        /// </summary>
        public Settings Settings { get; set; }

        /// <summary>
        /// Settings.Load runs here, so each FailoverConfiguratorLogic that the silent runner builds
        /// starts from newly loaded settings.
        /// </summary>
        public FailoverConfiguratorLogic(IServerAccess serverAccess, IProtectionProvider passwordProtection, ILog logger)
        {
            ServerAccess = serverAccess;
            ProtectionProvider = passwordProtection;
            Logger = logger;
            Settings = Settings.Load(Logger);
        }

        #region maintenance mode

        /// <summary>
        /// Sets the flag together with the node's role, HTTPS and external-SQL choices, then writes
        /// them in one Save call. The configure methods call this just before their steps run, so
        /// the flag is recorded even if the steps then fail or throw.
        /// </summary>
        public void EnterMaintenanceMode(bool isPrimary, bool isHttps, bool isExternalSqlSetup)
        {
            Settings.MaintenanceMode = true;
            Settings.IsPrimary = isPrimary;
            Settings.IsHttps = isHttps;
            Settings.IsExternalSqlSetup = isExternalSqlSetup;
            Settings.Save();
        }

        /// <summary>
        /// Clears the flag and resets every companion value to false before saving, so the node
        /// keeps no role or HTTPS choice from the earlier run. In this class only Deconfigure calls
        /// it, and only after its steps report success.
        /// </summary>
        public void LeaveMaintenanceMode()
        {
            Settings.MaintenanceMode = false;
            Settings.IsPrimary = false;
            Settings.IsHttps = false;
            Settings.IsExternalSqlSetup = false;
            Settings.Save();
        }

        #endregion maintenance mode

        #region failover setup 

        /// <summary>
        /// Runs script for failover configuration on secondary node
        /// </summary>
        public bool ConfigureSecondaryNode(string httpsPassword, string webConsolePassword)
        {
            // HTTPS is enabled only when a password is given: null or "" gives false, and any
            // other string gives true.
            bool enableHttps = !string.IsNullOrEmpty(httpsPassword);

            using (Runspace runspace = RunspaceFactory.CreateRunspace())
            {
                var secondaryNodePrepareConfigurationBuilder = new SecondaryNodePrepareConfigurationBuilder(runspace, Logger)
                {
                    ConfigurationScriptsPath = Path.Combine(ProductLocationHelper.FailoverServerDirectory, "scripts"),
                    SafekitPath = Path.Combine(ProductLocationHelper.FailoverServerDirectory, "safekit"),
                    ServerConfigPath = OemResources.Instance.Server.ConfigFilePath,
                    EnableHttps = enableHttps,
                    UserPassword = httpsPassword,
                    SecondaryNodeFqdn = FailoverConfigurationHelper.LocalFqdn,
                    WebConsolePassword = webConsolePassword,
                    ProtectionProvider = new DPAPIProtectionProvider()
                };

                // The runspace is opened only after the builder is fully set up. The using block
                // disposes it once RunConfigurationSteps returns or throws.
                runspace.Open();
                // Records the node as secondary (isPrimary false) with no external SQL before the
                // steps start.
                EnterMaintenanceMode(false, enableHttps, false);
                return FailoverConfigurationHelper.RunConfigurationSteps(secondaryNodePrepareConfigurationBuilder, Logger, false);
            }
        }

        /// <summary>
        /// Tries to configure primary node based on the input parameters
        /// </summary>
        public bool ConfigurePrimaryNode(string httpsPassword, string webserverPassword, string virtualIP, string secondaryMachineAddress, bool isExternalSqlSetup = false)
        {
            // Without the IDP URI no IDP address can be built, so the method logs and returns
            // false before it creates a runspace or touches maintenance mode.
            Uri idpUri = FailoverConfigurationHelper.IdpUri;
            if (idpUri == null)
            {
                Logger.LogError("Failed to get the IDP URI.");
                return false;
            }

            // On the primary, the IDP address is built from the virtual IP passed in, not from the
            // local FQDN.
            string idpAddress = FailoverConfigurationHelper.ConstructIdpAddress(idpUri, virtualIP);

            bool enableHttps = !string.IsNullOrEmpty(httpsPassword);

            using (Runspace runspace = RunspaceFactory.CreateRunspace())
            {
                var primaryNodeConfigurationBuilder = new PrimaryNodeConfigurationBuilder(runspace, Logger)
                {
                    ConfigurationScriptsPath = Path.Combine(ProductLocationHelper.FailoverServerDirectory, "scripts"),
                    SafekitPath = Path.Combine(ProductLocationHelper.FailoverServerDirectory, "safekit"),
                    ServerConfigPath = OemResources.Instance.Server.ConfigFilePath,
                    SqlServerPath = ProductLocationHelper.GetSqlServerFolderFromDatabase(ServerAccess),
                    EnableHttps = enableHttps,
                    PrimaryNodeAddress = FailoverConfigurationHelper.LocalFqdn,
                    SecondaryNodeAddress = secondaryMachineAddress,
                    VirtualIp = virtualIP,
                    PrimaryNodeName = "node1",
                    SecondaryNodeName = "node2"
                };
                // The external-SQL setup selects the "videoosnosql" module, and otherwise
                // "videoos". Deconfigure makes the same choice.
                primaryNodeConfigurationBuilder.ModuleName = isExternalSqlSetup ? "videoosnosql" : "videoos";
                primaryNodeConfigurationBuilder.HttpsPassword = httpsPassword;
                primaryNodeConfigurationBuilder.LicenseFilePath = string.Empty;
                primaryNodeConfigurationBuilder.DesktopShortcutIconName = "MsFailoverWebConsole.ico";
                primaryNodeConfigurationBuilder.ServerConfiguratorPath = ProductLocationHelper.ServerConfiguratorDirectory;
                primaryNodeConfigurationBuilder.IdpAddress = idpAddress;
                primaryNodeConfigurationBuilder.WebConsolePassword = webserverPassword;
                primaryNodeConfigurationBuilder.ProtectionProvider = new DPAPIProtectionProvider();

                runspace.Open();
                // Records this node as primary with the HTTPS and external-SQL choices, so
                // Settings shows the role while the steps run.
                EnterMaintenanceMode(true, enableHttps, isExternalSqlSetup);
                return FailoverConfigurationHelper.RunConfigurationSteps(primaryNodeConfigurationBuilder, Logger, false);
            }
        }

        /// <summary>
        /// Tries to configure the secondary node
        /// </summary>
        public bool FinalizeSecondaryNode(string httpsPassword, bool isExternalSqlSetup = false)
        {
            Uri idpUri;
            string clusterIpAddress;
            string idpAddress;
            bool enableHttps;

            // Only the IDP URI and cluster IP lookups are inside the try. An IOException from
            // either lookup is logged and becomes false, while exceptions from the later steps go
            // to the caller.
            try
            {
                idpUri = FailoverConfigurationHelper.IdpUri;
                if (idpUri == null)
                {
                    Logger.LogError("Failed to get the IDP URI.");
                    return false;
                }

                clusterIpAddress = FailoverConfigurationHelper.ClusterIPAddress;
            }
            catch (IOException e)
            {
                Logger.LogError("Error while getting cluster address: " + e.Message);
                return false;
            }

            // Here the IDP address is built from the cluster IP address, not from the local FQDN
            // that Deconfigure uses.
            idpAddress = FailoverConfigurationHelper.ConstructIdpAddress(idpUri, clusterIpAddress);
            enableHttps = !string.IsNullOrEmpty(httpsPassword);

            using (Runspace runspace = RunspaceFactory.CreateRunspace())
            {
                var secondaryNodeFinalizeConfigurationBuilder = new SecondaryNodeFinalizeConfigurationBuilder(runspace, Logger)
                {
                    ConfigurationScriptsPath = Path.Combine(ProductLocationHelper.FailoverServerDirectory, "scripts"),
                    SafekitPath = Path.Combine(ProductLocationHelper.FailoverServerDirectory, "safekit"),
                    ServerConfiguratorPath = ProductLocationHelper.ServerConfiguratorDirectory,
                    ServerConfigPath = OemResources.Instance.Server.ConfigFilePath,
                    EnableHttps = enableHttps,
                    IdpAddress = idpAddress,
                    LicenseFilePath = string.Empty,
                    SecondaryNodeAddress = FailoverConfigurationHelper.LocalFqdn,
                    DesktopShortcutIconName = "MsFailoverWebConsole.ico"
                };

                runspace.Open();
                // Still recorded as secondary, but unlike ConfigureSecondaryNode this passes the
                // external-SQL choice through.
                EnterMaintenanceMode(false, enableHttps, isExternalSqlSetup);
                return FailoverConfigurationHelper.RunConfigurationSteps(secondaryNodeFinalizeConfigurationBuilder, Logger, false);
            }
        }

        /// <summary>
        /// Deconfigures a failover setup on node
        /// </summary>
        public bool Deconfigure(bool isExternalSqlSetup = false)
        {
            Uri idpUri = FailoverConfigurationHelper.IdpUri;
            if (idpUri == null)
            {
                Logger.LogError("Failed to get the IDP URI.");
                return false;
            }

            string localFqdn = FailoverConfigurationHelper.LocalFqdn;
            // Deconfiguring builds the IDP address from this machine's own FQDN instead of a
            // cluster or virtual address.
            string idpAddress = FailoverConfigurationHelper.ConstructIdpAddress(idpUri, localFqdn);

            using (Runspace runspace = RunspaceFactory.CreateRunspace())
            {
                var nodeDeconfigurationBuilder = new NodeDeconfigurationBuilder(runspace, Logger)
                {
                    ConfigurationScriptsPath = Path.Combine(ProductLocationHelper.FailoverServerDirectory, "scripts"),
                    SafekitPath = Path.Combine(ProductLocationHelper.FailoverServerDirectory, "safekit"),
                    ServerConfiguratorPath = ProductLocationHelper.ServerConfiguratorDirectory,
                    ServerConfigPath = OemResources.Instance.Server.ConfigFilePath,
                    IdpAddress = idpAddress,
                    ModuleName = isExternalSqlSetup ? "videoosnosql" : "videoos"
                };

                runspace.Open();
                // The initial true is always overwritten, either by the steps' result or by false
                // in the catch.
                bool isConfigurationSuccess = true;

                // Only VerifyDeconfigurationException becomes a false result. Any other exception
                // leaves the method before LeaveMaintenanceMode, so maintenance mode also stays
                // set in that case.
                try
                {
                    isConfigurationSuccess = FailoverConfigurationHelper.RunConfigurationSteps(nodeDeconfigurationBuilder, Logger, false);
                }
                catch (VerifyDeconfigurationException)
                {
                    Logger.LogError("Deconfiguration failed, staying in maintenance mode.");
                    isConfigurationSuccess = false;
                }

                // Maintenance mode is cleared only on success. After a failure, the saved flag and
                // role values stay as they were.
                if (isConfigurationSuccess)
                {
                    LeaveMaintenanceMode();
                }

                return isConfigurationSuccess;
            }
        }

        #endregion failover setup
    }
}
