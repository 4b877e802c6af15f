using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    /// <summary>
    /// WinForms wizard page that hosts the WPF privacy control through an ElementHost.
    /// </summary>
    public class PrivacySettingsWizard : WizardPageBase
    {
        internal const string PageNameConstant = "PrivacySettingsPage";

        #region Private variables

        private ElementHost _elementHost;
        private PrivacySettingsViewModel _viewModel;
        private IContainer components;

        #endregion

        #region Constructors

        /// <summary>
        /// Create a new Wizard Page wrapper for WPF
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "It is disposed. Trust me, I'm a programmer")]
        public PrivacySettingsWizard()
        {
            InitializeComponent();
            PageName = PageNameConstant;
            // The host is added after InitializeComponent because that method recreates
            // WizardPage.
            _elementHost = new ElementHost { Dock = DockStyle.Fill };

            WizardPage.Controls.Add(_elementHost);

            _viewModel = new PrivacySettingsViewModel();

            var privacyUserControl = new PrivacySettingsControl { DataContext = _viewModel };

            // Set the page in WinForms
            _elementHost.Child = privacyUserControl;
        }

        #endregion Constructors

        #region Events
        /// <summary>
        /// Sharing is reset to on each time the page is about to show, overriding an earlier
        /// choice.
        /// </summary>
        public override bool OnBeforeActivate()
        {
            _viewModel.ShareUsageData = true;
            return base.OnBeforeActivate();
        }

        /// <summary>
        /// Used to load the data when this page becomes visible
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Parameters</param>
        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Choosing to share needs explicit confirmation; closing or declining the dialog keeps the
        /// user on the page.
        /// </summary>
        public override bool OnBeforeContinue()
        {
            if (_viewModel.ShareUsageData)
            {
                bool? yes = new ConfirmationDialog().ShowDialog();
                if (yes != true)
                    return false;
            }

            return base.OnBeforeContinue();
        }

        /// <summary>
        /// Method called to collect data from this page.
        /// This is only called if ShowWizardPage returned true.
        /// </summary>
        /// <returns>Parameters to be used for the page actions</returns>
        public override Dictionary<string, string> CollectParameters()
        {
            // Value is written as "True" or "False" via bool.ToString.
            return new Dictionary<string, string>
            {
                ["USAGEDATA"] = _viewModel.ShareUsageData.ToString()
            };
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources we might be using.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clean up resources we might be using 
                if (_elementHost != null)
                {
                    if (_elementHost.Child != null)
                    {
                        // Detaches the WPF child before the host is disposed.
                        _elementHost.Child = null;
                    }
                    _elementHost.Dispose();
                    _elementHost = null;
                }
                // This was added by Visual Studio.
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }

            // Call base class's Dispose() method
            base.Dispose(disposing);
        }

        #endregion

        #region Load resources
        /// <summary>
        /// Method used to load text from resources
        /// </summary>
        /// <param name="culture">CultureInfo</param>
        public override void ReloadResources(CultureInfo culture)
        {
            base.ReloadResources(culture);
            // Bound text is refreshed through the view model rather than by rebuilding the
            // control.
            _viewModel.ReloadResources();
        }

        #endregion

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PrivacySettingsWizard));
            this.WizardPage = new VideoOS.Installer.UI.Framework.WizardPage();
            this.SuspendLayout();
            //
            // WizardPage
            //
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.WizardPage, "WizardPage");
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("5931FCDE-CC9C-4E4A-A4E8-0F51DE4D671E");
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);

            //
            // PrivacySettingsWizard
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PrivacySettingsWizard";
            this.ResumeLayout(false);
        }
    }
}
