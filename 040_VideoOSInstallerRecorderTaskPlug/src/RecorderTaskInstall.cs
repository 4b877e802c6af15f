/*
 * Runs the recorder's MSI installer task and then configures the installed recorder. Install must
 * be called first, because it turns the package parameters into the dictionary that DoRun reads.
 * DoRun then runs the base MSI install, unless this is a run-only or finalize run, in which case
 * it marks the result as success. In hardware manufacturer mode it only removes the RecorderName
 * registry value. Otherwise, in a fixed order, it sets up accounts, IDs and registry values, XML
 * files, performance counters, the secure folder, the firewall rule, registration with the
 * management server, certificates, shortcuts and tray controllers. Any error in these steps is
 * logged and wrapped in InstallationAdapterException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using VideoOS.Common.Integration;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Common;
using VideoOS.Installer.Logging;

using VideoOS.Installer.MSI;
using VideoOS.Installer.RecorderPlugins;
using VideoOS.Installer.ServerConfigurator;
using VideoOS.ServerConfigurator.Interfaces;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    public class RecorderTaskInstall : MSIInstallerTask, IInstallationAdapter
    {
        // Keep the parameters as a dictionary as otherwise we can have multiple parameters with the same key.
        private Dictionary<string, string> _installParameters;

        /// <summary>
        /// Both overrides return true. DoRun reads the matching GlobalData flags to decide what to
        /// do in each mode.
        /// </summary>
        public override bool RunInFinalizeMode => true;
        public override bool RunInHardwareManufacturerMode => true;

        #region IInstallationAdapter Members properties
        
        /// <summary>
        /// This explicit interface property forwards to the base DisplayName, so the adapter view
        /// and the task view share one value.
        /// </summary>
        string VideoOS.Installer.Interfaces.IInstallationAdapter.DisplayName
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
        #endregion


        #region IInstallationAdapter Members methods

        /// <summary>
        /// Always returns false, whatever file or parameters are passed.
        /// </summary>
        public bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters)
        {
            return false;
        }

        public void Finalize(List<IPackageParameter> installParameters)
        {
        }

        public void Initialize(List<IPackageParameter> installParameters)
        {
        }

        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
            if (installParameters != null) {
                // A null argument keeps any _parameters that were already set, so the dictionary
                // below is rebuilt from that earlier list.
                _parameters = new List<IPackageParameter>(installParameters);
            }

            // A duplicate Target keeps its last value; if no parameters were ever supplied this
            // stays null and DoRun rejects the run.
            _installParameters = _parameters?.GroupBy(item => item.Target).ToDictionary(group => group.Key, group => group.Last().Value);
        }

        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
        }
        #endregion


        #region MSIInstallerTask members
        
        protected override void DoRun()
        {
            LogManager.Write("RecoderTaskPlugin::DoRun(): Configuration task installation started");
            // If the parameter KEY_FINALIZE is set to True, the task will set the output to success with no result.
            bool finalizeMode = GlobalData.GetValueAsBoolean("FINALIZE-MODE");
            bool hardwareManufacturerMode = GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE");
            
            // The base MSI install runs only when neither RunOnlyPlugin nor finalize mode is set.
            // Otherwise the result is forced to Success, so the configuration below still runs.
            if (!RunOnlyPlugin && !finalizeMode)
            {
                base.DoRun();
            }
            else
            {
                // In finalize mode, there is no need to actually do anything, just set success and exit.
                _result = SoftwareManager.Core.Task.TaskResult.Success;
            }
            
            // Hardware manufacturer mode skips all recorder configuration. It deletes the stored
            // RecorderName, then fails only if the base step failed.
            if (hardwareManufacturerMode)
            {
                PluginUtilities.Instance.DeleteValueFromRegistry("SOFTWARE\\VideoOS\\Recorder\\Installation", "RecorderName");
                if (Result != SoftwareManager.Core.Task.TaskResult.Success)
                {
                    throw LastError;
                }
            }
            else
            {
                // Only execute the custom install code if the first part or base installer sets Result to success
                if (Result == SoftwareManager.Core.Task.TaskResult.Success)
                {
                    // Reports progress to observers before the configuration steps, which can take
                    // a while.
                    Message = DefaultMessage;
                    NotifyObservers();

                    try
                    {
                        // Install was never called with parameters, so the lookups below would
                        // have nothing to read.
                        if (_installParameters == null)
                        {
                            throw new InvalidOperationException("Improper use of class, install parameters have not been set.");
                        }

                        // Check for failover
                        string isFailoverString = _installParameters["ISFAILOVER"];
                        // The lookup just above throws KeyNotFoundException when ISFAILOVER is
                        // absent. A present value counts as failover only if it equals "True"
                        // ignoring case, so "true" counts but "1" or "yes" do not.
                        bool isFailover = isFailoverString != null && string.Equals(isFailoverString, bool.TrueString, StringComparison.OrdinalIgnoreCase);

                        // To make the installer being able to run as a separate "console process" module local variables are assigned using the passed installer parameters.
                        RecorderConfiguration.SetAccountData(_installParameters);

                        // Assign ServerConfiguratorData ID variables used later during ApplyCertificatesForEndpointsToBeInstalled() 
                        RecorderConfigFileUpdater.InitializeInstallerIds(_installParameters);

                        // Assign the Recorder ID to registry
                        RecorderConfigFileUpdater.InitializeRegistryParameters(_installParameters, isFailover);
                        RecorderConfigFileUpdater.UpgradeRecorderXmlFile(_installParameters, OemResources.Instance);

                        RecorderPerformanceCounters.CreatePerformanceCounterCategory(isFailover);

                        // For a failover install this runs before UpgradeFailoverRecorderXmlFile,
                        // as the comment below requires.
                        RecorderConfiguration.CreateSecureFolderAndSetPermissions(_installParameters, isFailover);

                        // Create the failover recorder XML file (if it doesn't exist already).
                        // This is done after the secure folder has been created to get the permissions right.
                        if (isFailover)
                        {
                            RecorderConfigFileUpdater.UpgradeFailoverRecorderXmlFile(_installParameters, OemResources.Instance);
                        }

                        // Every endpoint passed to the certificate calls below needs its install
                        // location set first. The failover endpoints get theirs in the failover
                        // branch.
                        ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.RecorderServerId, _installParameters["INSTALLLOCATION"]);
                        ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.ImageServerServerId, _installParameters["INSTALLLOCATION"]);
                        ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.RecorderClientId, _installParameters["INSTALLLOCATION"]);

                        List<Guid> serverCertificatesEndpointsToApply = new List<Guid> {
                            ServerConfiguratorData.RecorderServerId,
                            ServerConfiguratorData.ImageServerServerId
                        };

                        List<Guid> clientEndpointsToApply = new List<Guid> {
                            ServerConfiguratorData.RecorderClientId
                        };

                        RecorderConfiguration.CreateFirewallRule(_installParameters);

                        // A missing CONNECTEDTOSERVER parameter counts as connected. The value is
                        // passed negated to the client endpoint configuration.
                        bool connectedToServer = !GlobalData.HasParameter("CONNECTEDTOSERVER") || GlobalData.GetValueAsBoolean("CONNECTEDTOSERVER");

                        if (isFailover)
                        {
                            // Failover adds its server and client endpoints to both lists and only
                            // adds the user to the admin role. A plain recorder is instead
                            // registered with the management server.
                            ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.FailoverServerId, _installParameters["INSTALLLOCATION"]);
                            ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.FailoverClientId, _installParameters["INSTALLLOCATION"]);
                            serverCertificatesEndpointsToApply.Add(ServerConfiguratorData.FailoverServerId);
                            clientEndpointsToApply.Add(ServerConfiguratorData.FailoverClientId);
                            ManagementServerConfiguration.AddUserToAdminRole(_installParameters);
                        }
                        else
                        {
                            ManagementServerConfiguration.AddRecorderToManagementServer(_installParameters);
                        }

                        var applyStatus = ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.ApplyCertificatesForEndpointsToBeInstalled(serverCertificatesEndpointsToApply);

                        // Any result type other than Success stops the install, before client
                        // endpoints, shortcuts or tray controllers are touched.
                        if (applyStatus.ResultType() != VideoOS.ServerConfigurator.Interfaces.RegistrationResultType.Success)
                        {
                            throw new RecorderCertificateRegistrationException(FormattableString.Invariant($"Failed while applying certificates, error status code: {applyStatus}")); ;
                        }

                        var clientRegistrationStatus = ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.ConfigureClientEndpointsToBeInstalled(clientEndpointsToApply, !connectedToServer).GetResult<VideoOS.ServerConfigurator.Interfaces.RegisterClientStatus>();

                        // Only these two statuses count as failure. Every other
                        // RegisterClientStatus falls through and the install continues.
                        switch (clientRegistrationStatus)
                        {
                            case VideoOS.ServerConfigurator.Interfaces.RegisterClientStatus.FailedToRetrieveActiveCertificateExpireTime:
                            case VideoOS.ServerConfigurator.Interfaces.RegisterClientStatus.UnknownError:
                                throw new RecorderCertificateRegistrationException(FormattableString.Invariant($"Failed while registering client, error status code: {clientRegistrationStatus}"));
                        }

                        // Creates shortcuts on the users desktops
                        RecorderConfigShortcuts.CreateRecorderAndFailoverShortcuts(_installParameters);

                        // The file names here include ".exe", because StartTrayController looks
                        // for the file on disk.
                        RecorderConfigTrayController.StartTrayController(_installParameters, "VideoOS.Recorder.Service.TrayController.exe");

                        if (isFailover)
                        {
                            RecorderConfigTrayController.StartTrayController(_installParameters, "VideoOS.Failover.Service.TrayController.exe");
                        }
                    }
                    catch (Exception exception)
                    {
                        // The full exception text, stack included, goes to the log. The rethrown
                        // exception keeps the message and carries the original as its inner
                        // exception.
                        LogManager.Write("An error has occurred while running the recorder plugin during installation", exception.ToString(), System.Diagnostics.TraceEventType.Error);
                        throw new InstallationAdapterException(exception.Message, exception);
                    }
                }
                else
                {
                    // The base MSI step did not succeed, so its stored error is rethrown and no
                    // configuration is attempted.
                    throw LastError;
                }
            }
        }
        #endregion

    }
}
