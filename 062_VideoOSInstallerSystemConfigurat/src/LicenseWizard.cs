/*
 * Hosts a WPF license control inside a wizard page and turns its view model state into wizard
 * navigation and a "LICENSE" parameter. The constructor links the view model's PropertyChanged to
 * SetWizardButtonEnabled, so Next and Back track LicensePath and NotDownloadingFreeLicense. Page
 * activation refreshes the buttons, then asks the view model to look up a license. On Next,
 * OnBeforeContinue runs the existing-system check and then the license check, and only when both
 * pass copies the path into _licenseFile. CollectParameters later returns and stores that value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using VideoOS.Installer.Common;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Manager;
using VideoOS.Installer.Sequencer;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Installer.UI;
using VideoOS.Installer.UI.ErrorHandling;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Let the user search and download licenses online
    /// </summary>
    public partial class LicenseWizard : WizardPageBase
    {
        private ElementHost _elementHost;
        LicensePageControl _wpfControl = new LicensePageControl();
        LicensePageViewModel _viewModel;
        /// <summary>
        /// Stays "" until OnBeforeContinue succeeds, so CollectParameters reports an empty license
        /// if the page never passed its checks.
        /// </summary>
        private string _licenseFile = "";
        /// <summary>
        /// Constructor
        /// </summary>
        public LicenseWizard()
        {
            InitializeComponent();

            PageName = "LicensePage";

            _elementHost = new ElementHost { Dock = DockStyle.Fill };
            WizardPage.Controls.Add(_elementHost);

            _viewModel = new LicensePageViewModel();
            // Without this handler the buttons would only be refreshed on page activation, not as
            // the user picks a file or a download runs.
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
            _wpfControl.DataContext = _viewModel;
            _elementHost.Child = _wpfControl;
        }

        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored because only these two feed the button state.
            if(e.PropertyName.Equals("LicensePath") || e.PropertyName.Equals("NotDownloadingFreeLicense"))
            {
                SetWizardButtonEnabled();
            }
        }

        private void SetWizardButtonEnabled()
        {
            // Next needs a non-empty path and no free-license download in progress; for example,
            // path "a.lic" while downloading leaves both Next and Back disabled.
            Wizard.NextEnabled = !string.IsNullOrEmpty(_viewModel.LicensePath) && _viewModel.NotDownloadingFreeLicense;
            Wizard.BackEnabled = _viewModel.NotDownloadingFreeLicense;
        }

        /// <summary>
        /// Sets the license file in a global data variable for later usage
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.Dictionary<string, string> CollectParameters()
        {
            System.Collections.Generic.Dictionary<string, string> ret = new System.Collections.Generic.Dictionary<string, string>();
            ret.Add("LICENSE", _licenseFile);
            // Stores the same value globally so later steps can read it without this page's
            // dictionary.
            GlobalData.SetValue("LICENSE", ret["LICENSE"],
                "WizardPageWelcom.CollectParameters()");
            return ret;
        }

        /// <summary>
        /// Resets the connection information and cancel the current download.
        /// </summary>
        public override void OnBeforeCancel()
        {
            // The view model's work is cancelled before the base cancel handling runs.
            _viewModel.Cancel();
            base.OnBeforeCancel();
        }

        /// <summary>
        /// Check for existing system and set the license file before continue.
        /// </summary>
        /// <returns></returns>
        public override bool OnBeforeContinue()
        {
            try
            {
                // A false result blocks navigation with no message from this page; an exception
                // instead shows an error dialog and is logged.
                var exist = ExistingSystemHelper.CheckExistingSystems(false);
                if (!exist)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                ErrorInfo.SetErrorInfo(Resources.ErrorMessage_ExistingSystemsExistCaption, message, null, null, false);
                ErrorHandler.ShowError();
                LogManager.Write(message, TraceEventType.Error);
                return false;
            }

            // Only LicenseCheckException is caught here, so any other exception from the check
            // leaves OnBeforeContinue.
            try { InstallerManager.Instance.RunCheckLicense(_viewModel.LicensePath, InstallerManager.Instance.InstallerConfig.LicenseProvider.Type.ToString(), Wizard); }
            catch (Manager.LicenseCheckException licEx)
            {
                MessageHelper.ShowInstallerMessageBox(licEx.LicenseType, licEx.LicenseMessage, InstallerMessageBoxIcon.Error);
                return false;
            }

            // The path is committed only after both checks pass, so a failed attempt leaves the
            // previous value.
            _licenseFile = _viewModel.LicensePath;

            return true;
        }
        
        public override void ReloadResources(CultureInfo culture)
        {
            base.ReloadResources(culture);
            _viewModel.ReloadResources();
        }

        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            SetWizardButtonEnabled();
            // Buttons are set from the current state first; if the lookup then changes
            // LicensePath, the PropertyChanged handler refreshes them again.
            _viewModel.LookupLicenseAndSet();
        }

        /// <summary>
        /// Disposes all not-managed components
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_elementHost != null)
                {
                    if (_elementHost.Child != null)
                    {
                        _elementHost.Child = null;
                    }
                    _elementHost.Dispose();
                    _elementHost = null;
                }

                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }

                if (_viewModel != null)
                {
                    // Unsubscribing first means the view model no longer holds this page's handler
                    // once both are disposed.
                    _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                    _viewModel.Dispose();
                    _viewModel = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
