/*
 * Runs the server configuration step of an installer task: Install() is the entry point that must
 * come first, because it builds the ServerConfigurator from the install parameters and product SKU
 * and stores the parameters. DoRun() then optionally runs the base MSI install, drives the
 * configurator and forwards its progress to observers. PostRun() finally blocks until the
 * management server answers over HTTP, unless hardware manufacturer mode is set. The mode flags
 * are read from GlobalData on each run.
 */
using System;
using System.Collections.Generic;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;
using VideoOS.Installer.ServerConfiguratorPlugin.Properties;
using VideoOS.SoftwareManager.Core.Task;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    /// <summary>
    /// This class is used both during install and uninstall of the Identity Server.
    /// </summary>
    public class ConfigurationTaskInstall : MSIInstallerTask, IInstallationAdapter
    {
        private ServerConfigurator _configurator;

        /// <summary>
        /// Opting into finalize and hardware manufacturer modes lets the task run there; DoRun and
        /// PostRun change behaviour in those modes.
        /// </summary>
        public override bool RunInFinalizeMode
        {
            get { return true; }
        }

        public override bool RunInHardwareManufacturerMode
        {
            get { return true; }
        }

        #region IInstallationAdapter members

        /// <summary>
        /// Returns false unconditionally, whatever the file or parameters.
        /// </summary>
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
            string productSku = string.Empty;
            // A missing SKU is only logged, and configuration continues with whatever value the
            // lookup left in productSku.
            if (!GlobalData.TryGetValue("PRODUCT-SKU", out productSku))
            {
                LogManager.Write("Getting ProductSku failed.", System.Diagnostics.TraceEventType.Error);
            }
            // DoRun and its finally block dereference this field, so Install has to be called
            // before the task runs.
            _configurator = new ServerConfigurator(installParameters, true, productSku);
            _parameters = installParameters;
            // With null installParameters the null-conditional skips adding the port, and no
            // exception is thrown.
            _parameters?.Add(new PackageParameter("WEBAPIPORT", ServerConfigFileUpdater.GetPortFromConfigFile()));
        }

        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
        }

        protected override void DoRun()
        {
            LogManager.Write("DoRun(): Configuration task installation started");
            bool finalizeMode = GlobalData.GetValueAsBoolean("FINALIZE-MODE");
            bool hardwareManufacturerMode = GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE");

            // The MSI itself is skipped when only the plugin should run or in finalize mode;
            // forcing Success lets the configurator still run in those cases.
            if (!RunOnlyPlugin && !finalizeMode)
            {
                base.DoRun();
            }
            else
            {
                _result = TaskResult.Success;
            }

            if (Result == TaskResult.Success)
            {
                try
                {
                    // The progress maximum is published before the handler is attached, so
                    // observers know the scale before the first CurrentProgress update arrives.
                    MaximumProgress = _configurator.MaxProgress;
                    Message = DefaultMessage;
                    NotifyObservers();
                    _configurator.OnProgressChanged += _configurator_OnProgressChanged;
                    _configurator.RunInstall(hardwareManufacturerMode, finalizeMode);
                }
                catch (Exception ex)
                {
                    // Any configurator failure is rethrown with the localized generic message, and
                    // the original exception is kept as the inner exception.
                    throw new InstallationAdapterException(VideoOS.Installer.ServerConfiguratorPlugin.Properties.Resources.ConfigurationPlugin_ErrorOccured, ex);
                }
                finally
                {
                    // Detaching in finally keeps a repeated DoRun from attaching the handler
                    // twice.
                    _configurator.OnProgressChanged -= _configurator_OnProgressChanged;
                }
            }
            else
            {
                // A failed base MSI run surfaces its recorded error instead of running the
                // configurator.
                throw LastError;
            }
        }

        void _configurator_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CurrentProgress = e.Progress;
            NotifyObservers();
        }

        protected override void PostRun()
        {
            base.PostRun();
            // In hardware manufacturer mode the task returns without waiting for the management
            // server.
            if (GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE"))
            {
                return;
            }

            // Block the installation until the management server is up and running
            // so that the next component can start transmitting
            LogManager.Write("PostRun(): Configuration task waiting for service initialization to complete");
            string managementServerUri;
            if (!GlobalData.TryGetValue("MANAGEMENTSERVERURI", out managementServerUri))
            {
                LogManager.Write("PostRun(): Missing parameter: MANAGEMENTSERVERURI", System.Diagnostics.TraceEventType.Error);
                throw new InstallationAdapterException(VideoOS.Installer.ServerConfiguratorPlugin.Properties.Resources.ConfigurationPlugin_ErrorOccured);
            }

            // A malformed MANAGEMENTSERVERURI makes the Uri constructor throw before any wait, and
            // that exception is not wrapped.
            using (var endpoingVerifier = new ManagementServerEndpointVerifier(new Uri(managementServerUri)))
            {
                // .Result blocks this thread; the verifier polls about once a second and yields
                // false once the two minutes run out.
                var checkState = endpoingVerifier.WaitForServiceAvailabilityAsync(TimeSpan.FromMinutes(2)).Result;
                LogManager.Write("PostRun(): Wait for service availablity responded: " + checkState);
                if (!checkState)
                {
                    LogManager.Write("PostRun(): Management Server did not respond in a timely fashion", System.Diagnostics.TraceEventType.Error);
                    throw new InstallationAdapterException(VideoOS.Installer.ServerConfiguratorPlugin.Properties.Resources.ConfigurationPlugin_ErrorOccured);
                }
            }
        }
        #endregion

        #region IInstallerTask & IObservable

        /// <summary>
        /// Used to get/set a translatable text that is displayed in the frontend
        /// </summary>
        string IInstallationAdapter.DisplayName
        {
            // The explicit interface implementation forwards to the base DisplayName.
            get { return base.DisplayName; }
            set { base.DisplayName = value; }
        }

        #endregion
    }
}
