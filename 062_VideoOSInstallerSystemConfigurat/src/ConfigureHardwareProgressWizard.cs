/*
 * Shows a wizard page with the same WPF progress control as the add page, bound to a
 * ConfigureHardwareViewModel that applies the configured hardware to the server. Work does not
 * start on activation. Instead, SetParameters reads the ConfiguredHardware XML, hands it to the
 * view model and then starts a BackgroundWorker that runs the configuration steps. Activation only
 * hides Cancel and the navigation buttons, and when the worker finishes the wizard moves to the
 * next page.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using VideoOS.Installer.Logging;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary> Wizard for configuring added hardware </summary>
    public class ConfigureHardwareProgressWizard : WizardPageBase
    {
        /// <summary>
        /// Holds the worker from the last SetParameters call so that Dispose can release it.
        /// </summary>
        private BackgroundWorker _configureThread;

        /// <summary> Constructor </summary>
        public ConfigureHardwareProgressWizard()
        {
            InitializeComponent();
            // This overrides the PageName the designer code sets in InitializeComponent.
            PageName = "ConfigureHardwareProgressPage";

            _elementHost = new ElementHost { Dock = DockStyle.Fill };
            WizardPage.Controls.Add(_elementHost);

            _wpfControl = new ScanHardwareControl();
            _viewModel = new ConfigureHardwareViewModel();
            // The view model's Header and progress reach the hosted control through this
            // DataContext.
            _wpfControl.DataContext = _viewModel;
            _elementHost.Child = _wpfControl;

            LoadResources();
        }

        /// <summary>
        /// Reload resources for localization
        /// Can be called directly in testcases
        /// </summary>
        public override void ReloadResources(System.Globalization.CultureInfo culture)
        {
            base.ReloadResources(culture);
            LoadResources();
        }

        /// <summary>
        /// Resets the headline, the header text and the progress to 0. ReloadResources runs this
        /// again on a culture change.
        /// </summary>
        void LoadResources()
        {
            _wpfControl.labelHeadLine.Text = Resources.HardwareConfigurationProgressHeader;
            _viewModel.Header = Resources.HardwareConfigurationProgressInfo;
            _viewModel.SetProgress(0);
        }

        public override void SetParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));

            // If the key is absent or its XML cannot be read, the view model keeps its empty
            // default collection, and configuration is still started below.
            if (parameters.TryGetValue(ServerParameters.ConfiguredHardware.ToString(), out string input))
            {
                try
                {
                    HardwareConfigurations configuredHardware = HardwareConfigurations.GetFromXml(input);
                    _viewModel.SetConfiguredHardware(configuredHardware);
                }
                catch
                {
                    // A parse or hand-off failure is only logged at Information level and is not
                    // shown to the user.
                    LogManager.Write("CameraUserNamePassword: Failed to extract data", System.Diagnostics.TraceEventType.Information);
                }
            }
            // Every SetParameters call starts a fresh worker, so calling it twice runs the
            // configuration twice.
            StartConfigure();
        }

        void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // Hide the Cancel button
            Wizard.CancelButton.Visible = false;

            // Hide the navigation buttons
            Wizard.HideNavigationButtons();
        }

        private void StartConfigure()
        {
            _configureThread = new BackgroundWorker();
            // The view model's four configuration steps run on a pool thread. The completion
            // handler is raised back on the thread that called RunWorkerAsync.
            _configureThread.DoWork += _viewModel.InitStartConfiguringHardware;
            _configureThread.RunWorkerCompleted += ConfigureThread_RunWorkerCompleted;
            _configureThread.WorkerReportsProgress = true;
            _configureThread.RunWorkerAsync();
        }

        void ConfigureThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Advances as soon as the worker finishes.
            Wizard.MoveToNextPage();
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The WPF child is detached before the host is disposed. The view model reference
                // is only dropped.
                if (_elementHost != null)
                {
                    if (_elementHost.Child != null)
                    {
                        _elementHost.Child = null;
                    }

                    _elementHost.Dispose();
                    _elementHost = null;
                }

                if (_configureThread != null)
                {
                    _configureThread.Dispose();
                    _configureThread = null;
                }

                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }

                if (_viewModel != null)
                {
                    _viewModel = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Designer variables
        private ElementHost _elementHost;
        private ConfigureHardwareViewModel _viewModel;
        private ScanHardwareControl _wpfControl = new ScanHardwareControl();
        private System.ComponentModel.IContainer components;
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WizardPage
            // 
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            this.WizardPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("45984772-2c05-466c-adb8-fbca0067e62e");
            this.WizardPage.Location = new System.Drawing.Point(0, 0);
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.Size = new System.Drawing.Size(634, 492);
            this.WizardPage.TabIndex = 0;
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            // 
            // ConfigureHardwareProgressWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ConfigureHardwareProgressWizard";
            this.PageName = "ConfigureHardwareProgressWizardPage";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
