using System;
using System.ComponentModel;
using System.Globalization;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Installer.UI.Framework;
using VideoOS.Installer.Sequencer;
using System.Windows.Forms.Integration;
using System.Windows;
using VideoOS.Installer.Manager;
using System.Windows.Forms;
using System.Collections.Generic;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Bring up a page for doing a hardware scan on a recorder
    /// </summary>
    public partial class ScanHardwareWizard : WizardPageBase
    {
        private ElementHost _elementHost;
        /// <summary>
        /// This field initializer builds a control that the constructor replaces at once, so only
        /// the constructor's instance is ever shown.
        /// </summary>
        ScanHardwareControl _wpfControl = new ScanHardwareControl();
        private ScanHardwareViewModel _viewModel;
        private BackgroundWorker _scanThread;
        /// <summary>
        /// Class constructor
        /// </summary>
        public ScanHardwareWizard()
        {
            InitializeComponent();

            // The constructor's value wins over the name set in InitializeComponent, because that
            // runs first.
            PageName = "ScanHardwarePage";

            // The WPF control is hosted inside the Windows Forms wizard page through an
            // ElementHost that fills the page.
            _elementHost = new ElementHost { Dock = DockStyle.Fill };
            WizardPage.Controls.Add(_elementHost);

            _wpfControl = new ScanHardwareControl();
            _viewModel = new ScanHardwareViewModel();
            _wpfControl.DataContext = _viewModel;
            _elementHost.Child = _wpfControl;

            LoadResources();
        }

        /// <summary>
        /// Loads new resources on the page
        /// </summary>
        /// <param name="culture">The culture to use for loading the resources</param>
        public override void ReloadResources(CultureInfo culture)
        {
            // The culture is set before the base reload and LoadResources so that both read texts
            // in the new language.
            Resources.Culture = culture;
            base.ReloadResources(culture);

            LoadResources();
        }

        /// <summary>
        /// Loads texts from the Resources file onto the page
        /// </summary>
        private void LoadResources()
        {
            _wpfControl.labelHeadLine.Text = Resources.HardwareScanHeader;
            _viewModel.Header = Resources.RecorderOnlineVerfying;
            // Progress restarts at zero whenever texts are loaded, including on a language change.
            _viewModel.SetProgress(0);
        }

        /// <summary>
        /// Initializes and starts the scan thread and hides the back/next/cancel buttons in the wizard
        /// </summary>
        /// <param name="sender">Object activating the event</param>
        /// <param name="e">Event arguments</param>
        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // Navigation is hidden while the scan runs; the page leaves only through the
            // completion handler, never by user action.
            Wizard.CancelButton.Visible = false;
            Wizard.HideNavigationButtons();

            // A new worker is created on every activation, so each visit to the page runs a fresh
            // scan.
            _scanThread = new BackgroundWorker();
            // The scan work itself runs on a pool thread inside the view model, so it must not
            // touch UI controls directly.
            _scanThread.DoWork += _viewModel.InitStartHardwareScan;
            _scanThread.RunWorkerCompleted += ScanThread_RunWorkerCompleted;
            _scanThread.WorkerReportsProgress = true;
            _scanThread.RunWorkerAsync();
        }

        /// <summary>
        /// This method is called when the scan thread is finished
        /// </summary>
        /// <param name="sender">Object activating the event</param>
        /// <param name="e">Event arguments</param>
        private void ScanThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The wizard advances whether the scan succeeded, failed or threw; the outcome travels
            // onward through CollectParameters.
            Wizard.MoveToNextPage();
        }

        /// <summary>
        /// Gets a list of cameras found in the hardware scan or an empty string
        /// </summary>
        /// <returns>A list of found cameras or an empty string</returns>
        public override Dictionary<string, string> CollectParameters()
        {
            // Both entries are always present; the error number is the ScanErrorNumber value as
            // text.
            Dictionary<string, string> ret = new Dictionary<string, string>
            {
                { ServerParameters.ScannedHardware.ToString(), _viewModel.FoundCamerasXml.ToString() },
                { ServerParameters.HardwareScanErrorCode.ToString(), _viewModel.ScanErrorNumber.ToString()}
            };
            return ret;
        }

        /// <summary>
        /// Disables the back button on the wizard navigation.
        /// </summary>
        /// <returns></returns>
        public override bool OnBeforeActivateOnPrevious()
        {
            // Returning false keeps the user from going back to this page, so a finished scan is
            // not rerun that way.
            return false;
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
                    // The child is detached before the host is disposed, so the WPF control is
                    // released from the host first.
                    if (_elementHost.Child != null)
                    {
                        _elementHost.Child = null;
                    }
                    _elementHost.Dispose();
                    _elementHost = null;
                }

                if (_scanThread != null)
                {
                    _scanThread.Dispose();
                    _scanThread = null;
                }

                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }

                if (_viewModel != null)
                {
                    _viewModel.Dispose();
                    _viewModel = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
