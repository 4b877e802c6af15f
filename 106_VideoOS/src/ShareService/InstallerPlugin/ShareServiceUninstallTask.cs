/*
 * Uninstall task that runs the MSI uninstall and then removes the IIS share through
 * ServerConfigurator. The adapter's Uninstall call captures parameters and builds the logger and
 * configurator, which DoRun needs. DoRun must therefore follow Uninstall.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;

namespace VideoOS.ShareService.InstallerPlugin
{
    public class ShareServiceUninstallTask : MSIUninstallerTask, IInstallationAdapter
    {
        private ServerConfigurator _configurator;

        private LogManagerWrapper LogComponent;

        /// <summary>
        /// The cast picks the base constructor that takes a parameter list; the real parameters
        /// arrive later through Uninstall.
        /// </summary>
        public ShareServiceUninstallTask() : base((List<IPackageParameter>)null) { }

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

        public void Initialize(List<IPackageParameter> installParameters)
        {
        }

        public void Finalize(List<IPackageParameter> installParameters)
        {
        }

        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Passes false to ServerConfigurator so the encrypted password is not decrypted during
        /// uninstall.
        /// </summary>
        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
            if (installParameters != null)
            {
                this._parameters = new List<IPackageParameter>(installParameters);
            }

            LogComponent = new LogManagerWrapper(ServiceHelper.ShareServiceUnInstall);
            _configurator = new ServerConfigurator(installParameters, false, LogComponent);
        }

        protected override void DoRun()
        {
            LogComponent.Write("Start of " + MethodBase.GetCurrentMethod().Name, TraceEventType.Information);
            // The base uninstall runs first. IIS removal follows whenever it returns without
            // throwing; no task result is checked here.
            base.DoRun();

            try
            {
                this.MaximumProgress = _configurator.MaxProgress;
                this.Message = this.DefaultMessage;
                this.NotifyObservers();
                _configurator.OnProgressChanged = OnProgressChanged;
                _configurator.RunUninstall();
            }
            catch (Exception ex)
            {
                // Uses the exception overload, which logs the component name and then the
                // exception.
                LogComponent.Write(ex, TraceEventType.Error);
                throw new InstallationAdapterException(ex.Message, ex);
            }

            // GetCurrentMethod names DoRun, so the entries read "Start of DoRun" and "End of
            // DoRun".
            LogComponent.Write("End of " + MethodBase.GetCurrentMethod().Name, TraceEventType.Information);
        }

        /// <summary>
        /// Forwards configurator progress to this task's observers.
        /// </summary>
        private void OnProgressChanged(int progress)
        {
            this.CurrentProgress = progress;
            this.NotifyObservers();
        }
    }
}
