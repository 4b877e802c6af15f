/*
 * Runs the recorder's MSI uninstaller task after first removing the recorder's configuration.
 * Uninstall may supply parameters, but DoRun also works without them and then treats the install
 * as not failover. When the recorder was installed in hardware manufacturer mode, the cleanup is
 * skipped. The cleanup removes shortcuts, the old-style identity provider secret and web API
 * settings, stops the tray controllers, and removes the firewall rule, certificate registration
 * and performance counters. The base uninstall always runs last.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VideoOS.Installer.Interfaces;

using VideoOS.Installer.MSI;
using VideoOS.Installer.Logging;
using VideoOS.Installer.RecorderPlugins;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    public class RecorderTaskUninstall : MSIUninstallerTask, IInstallationAdapter
    {
        // Keep the parameters as a dictionary as otherwise we can have multiple parameters with the same key.
        private Dictionary<string, string> _installParameters;

        string IInstallationAdapter.DisplayName
        {
            get
            {
                return base.DisplayName;
            }
            set
            {
                // Making sure to call the base implementation when assigning a new value.
                base.DisplayName = value;
            }
        }

        /// <summary>
        /// Passes null to the base constructor.
        /// </summary>
        public RecorderTaskUninstall() : base(null)
        {
        }

        public bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters)
        {
            return false;
        }

        public void Initialize(List<IPackageParameter> installParameters)
        {
        }

        public void Finalize(List<IPackageParameter> installParameters)
        {
        }

        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
        }

        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
            // A null argument keeps any _parameters that were already set.
            if (installParameters != null) {
                _parameters = new List<IPackageParameter>(installParameters);
            }

            // A duplicate Target keeps its last value; DoRun treats missing parameters or a
            // missing ISFAILOVER as not failover.
            _installParameters = _parameters?.GroupBy(item => item.Target).ToDictionary(group => group.Key, group => group.Last().Value);
        }

        protected override void DoRun()
        {
            // Cleanup is skipped for a recorder installed in hardware manufacturer mode, but the
            // base uninstall below still runs.
            if (!PluginUtilities.Instance.IsRecorderInstalledInHWMM())
            {
                // Check for failover
                string isFailoverString = null;
                // If no dictionary was built, or it has no ISFAILOVER key, the value stays null
                // and the install is treated as not failover.
                _installParameters?.TryGetValue("ISFAILOVER", out isFailoverString);
                bool isFailover = isFailoverString != null && string.Equals(isFailoverString, bool.TrueString, StringComparison.OrdinalIgnoreCase);

                LogManager.Write("RecorderTaskUninstall DoRun(): Recorder task uninstallation started");
                Message = DefaultMessage;
                NotifyObservers();
                
                RecorderConfigShortcuts.RemoveRecorderAndFailoverShortcuts();
                RecorderConfigShortcuts.RemoveStartMenuFolder();
                
                // Read once and used for two steps, the secret removal and the web API settings
                // removal.
                bool versionWithOldEncryptionImplementation = RecorderConfiguration.IsVersionWithOldEncryptionImplementation();
                if (versionWithOldEncryptionImplementation)
                {
                    RecorderConfiguration.RemoveIdentityProviderSecret();
                }
    
                // These names have no ".exe". They name the global stop events, not files, so both
                // tray controllers are signalled even on a plain recorder install.
                RecorderConfigTrayController.StopTrayController("VideoOS.Recorder.Service.TrayController");
                RecorderConfigTrayController.StopTrayController("VideoOS.Failover.Service.TrayController");
                
                // Removes application settings from service configuration
                if (versionWithOldEncryptionImplementation)
                {
                    // An empty dictionary stands in when Uninstall supplied no parameters.
                    RecorderConfiguration.RemoveWebApiServiceConfiguration(_installParameters ?? new Dictionary<string, string>());
                }

                RecorderConfiguration.RemoveFirewallRule();

                // With isFailover false, RemoveCertificateRegistrationAndPersistData and
                // RemovePerformanceCounterCategory are called with false even on a machine that
                // has failover installed.
                RecorderConfiguration.RemoveCertificateRegistrationAndPersistData(isFailover);

                RecorderPerformanceCounters.RemovePerformanceCounterCategory(isFailover);
            }
            base.DoRun();
        }
    }
}
