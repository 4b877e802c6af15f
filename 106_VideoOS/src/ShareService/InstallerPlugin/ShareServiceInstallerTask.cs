/*
 * Install task that first runs the MSI step and then configures IIS through ServerConfigurator.
 * The adapter's Install call only captures parameters and builds the logger and configurator.
 * DoRun does the work and depends on those fields, so Install must come first. Finalize and
 * hardware-manufacturer modes decide which of the two stages run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;
using VideoOS.Server.Admin.Utilities;
using VideoOS.SoftwareManager.Core.Task;
using Environment = System.Environment;

namespace VideoOS.ShareService.InstallerPlugin
{
    public class ShareServiceInstallerTask : MSIInstallerTask, IInstallationAdapter
    {
        private ServerConfigurator _configurator;

        private LogManagerWrapper LogComponent;

        public override bool RunInFinalizeMode => true;

        public override bool RunInHardwareManufacturerMode => true;

        string IInstallationAdapter.DisplayName
        {
            get { return base.DisplayName; }
            set { base.DisplayName = value; }
        }

        /// <summary>
        /// Always reports false, whatever the arguments.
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

        /// <summary>
        /// Copies the list into the base task's _parameters, so later changes to the caller's list
        /// do not reach it. A null list leaves _parameters unchanged.
        /// </summary>
        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
            if (installParameters != null)
            {
                _parameters = new List<IPackageParameter>(installParameters);
            }

            LogComponent = new LogManagerWrapper(ServiceHelper.ShareServiceInstall);
            _configurator = new ServerConfigurator(installParameters, true, LogComponent);
        }

        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
        }

        protected override void DoRun()
        {
            LogComponent.Write("DoRun", TraceEventType.Information);
            // Both flags come from shared GlobalData and are read on every run.
            bool finalizeMode = GlobalData.GetValueAsBoolean("FINALIZE-MODE");
            bool withoutUpdatingHardwareMode = GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE");

            // In plugin-only or finalize mode the MSI step is skipped and the result is forced to
            // Success, so IIS configuration still follows.
            if (RunOnlyPlugin || finalizeMode)
            {
                _result = TaskResult.Success;
            }
            else
            {
                base.DoRun();
            }

            // IIS is configured only after a successful MSI step, and never in
            // hardware-manufacturer mode.
            if (Result == TaskResult.Success && !withoutUpdatingHardwareMode)
            {
                try
                {
                    // The progress scale is published to observers before the callback is
                    // attached, so later CurrentProgress values fit that scale.
                    MaximumProgress = _configurator.MaxProgress;
                    Message = DefaultMessage;
                    NotifyObservers();
                    _configurator.OnProgressChanged = OnProgressChanged;
                    _configurator.RunInstall();
                }
                catch (Exception ex)
                {
                    LogComponent.Write(String.Format(CultureInfo.InvariantCulture, ex.StackTrace), TraceEventType.Error);
                    // Wraps any configurator failure in the adapter exception type, keeping the
                    // original as the inner exception.
                    throw new InstallationAdapterException(ex.Message, ex);
                }
            }

            // Fires only when the MSI step ran and failed, because a skipped step already set
            // Success.
            if (Result != TaskResult.Success)
            {
                throw LastError;
            }
        }

        /// <summary>
        /// Receives progress from the configurator and forwards it to this task's observers.
        /// </summary>
        private void OnProgressChanged(int progress)
        {
            CurrentProgress = progress;
            NotifyObservers();
        }
    }
}
