/*
 * Shows the last page of an installation and decides what happens when the user leaves it. The
 * page hosts a WPF FinishPageControl through an ElementHost. On each activation it marks the
 * install as finished in GlobalData, reads which follow-up actions the parameters offer, builds a
 * fresh view model of the right kind and fills the installed-components summary. Leaving through
 * Cancel runs PostCloseAction, which stores the manufacturer-mode choices, launches the management
 * client when configuration is supported, or opens whatever the user ticked. The
 * SUPPORTSCONFIGURATION setting also decides whether Next is offered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VideoOS.Installer.Common;
using VideoOS.Installer.Configuration;
using VideoOS.Installer.Manager;
using VideoOS.Installer.UI;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Final wizard page for the installer.
    /// </summary>
    public class InstallationFinishWizardPage : WizardPageBase
    {
        private static readonly Guid FinishedInstallationPageFlowId = new Guid("7C959F47-B26D-4278-B63E-8E51614488D8");
        private IInstallerManager _installerManager = new InternalInstallerManager();
        /// <summary>
        /// True when a "Run Application" parameter existed at activation; the client opens only if
        /// this and the user's tick are both set.
        /// </summary>
        private bool _runApp;
        /// <summary>
        /// The same rule for "Getting Started", gating both the download manager option and its
        /// launch.
        /// </summary>
        private bool _showDownloadManager;
        private string _dependentPackId;
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private FinishPageControl _wpfControl;
        /// <summary>
        /// Null until the first activation and rebuilt on each one, so everything that reads it
        /// depends on the page having been shown.
        /// </summary>
        private InstallationFinishPageViewModel _viewModel;
        private System.ComponentModel.IContainer components;

        public InstallationFinishWizardPage()
        {
            InitializeComponent();

            PageName = "FinishInstallationPage";
            Name = "FinishInstallationPage";
            WizardPage.FlowId = FinishedInstallationPageFlowId;
          
            // InitializeComponent already sets FinishPage to false, so after construction it is
            // false in every case; only the cancel paths set it to true.
            if (InstallerManager.Instance.IsModify || InstallerManager.Instance.IsUninstall)
            {
                WizardPage.FinishPage = false;
            }

            _elementHost = new System.Windows.Forms.Integration.ElementHost { Dock = System.Windows.Forms.DockStyle.Fill };
            WizardPage.Controls.Add(_elementHost);
            _wpfControl = new FinishPageControl();
            _elementHost.Child = _wpfControl;
        }

        /// <summary>
        /// Only the base resources are reloaded; the view model and its text are rebuilt on the
        /// next activation.
        /// </summary>
        public override void ReloadResources(CultureInfo culture)
        {
            base.ReloadResources(culture);             
        }

        public override void OnBeforeCancel()
        {
            // The page is marked as the finish page before the post-close actions run.
            WizardPage.FinishPage = true;
            PostCloseAction();
        }

        /// <summary>
        /// Manufacturer mode only stores the checkbox states and launches nothing; otherwise
        /// configuration support chooses between the management client and the user's own ticks.
        /// </summary>
        private void PostCloseAction()
        {
            //Added for manufacturer mode
            if (GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE"))
            {
                // Saved as the bool's string form, "True" or "False".
                GlobalData.SetValue("PREPAREFINALIZE", _viewModel.PrepareFinalize.ToString(), "PostCloseAction()");                
                GlobalData.SetValue("REMOVEINSTALLLOG", _viewModel.RemoveInstallLog.ToString(), "PostCloseAction()");
            }
            else
            {
                if (SupportsConfiguration())
                {
                    StartManagmentClient();
                }
                else
                {
                    // Each launch needs both its parameter and its tick, and both launches may
                    // run.
                    if (_runApp && _viewModel.OpenClient)
                    {
                        ApplicationLaunchHelper.OpenClientAction(_dependentPackId, InstallerManager.Instance);
                    }

                    if (_showDownloadManager && _viewModel.OpenDownloadManager)
                    {
                        ApplicationLaunchHelper.OpenGettingStartedAction(InstallerManager.Instance);
                    }                    
                }
            }
        }

        /// <summary>
        /// Looks up the flow track with id "Custom"; if the settings or the track are missing,
        /// nothing is launched.
        /// </summary>
        private static void StartManagmentClient()
        {
            if (InstallerManager.Instance.InstallerConfig.InstallerSettings.FlowSettings20 != null &&
                InstallerManager.Instance.InstallerConfig.InstallerSettings.FlowSettings20.AdvancePageSettings != null)
            {
                TreckType selectedTreck = InstallerManager.Instance.InstallerConfig.InstallerSettings.FlowSettings20.AdvancePageSettings.FlowTrecks.
                                                                                                        FirstOrDefault(p => p.Id == "Custom");
                if (selectedTreck != null)
                {
                    var appFile = selectedTreck.FinishSetup.RunApp.AppExec;
                    var dependentPackageName = string.Empty;

                    // dependent package must be installed before
                    if (selectedTreck.FinishSetup.RunApp.DependentPackage != null &&
                        !string.IsNullOrEmpty(selectedTreck.FinishSetup.RunApp.DependentPackage.ID))
                    {
                        if (InstallerManager.Instance.SequenceManager.InstalledPackages != null)
                        {
                            dependentPackageName = selectedTreck.FinishSetup.RunApp.DependentPackage.ID;
                        }
                        else
                        {
                            return;
                        }
                    }
                                                                                                        
                    ApplicationLaunchHelper.OpenClientAction(dependentPackageName , appFile, InstallerManager.Instance);
                }
            }            
        }

        /// <summary>
        /// Vetoes the wizard's close, marks this as the finish page and leaves the transition to
        /// the flow manager through a null event.
        /// </summary>
        private void Wizard_CloseFromCancel(object sender, System.ComponentModel.CancelEventArgs e)
        {            
            e.Cancel = true;
            WizardPage.FinishPage = true;
            FlowManager.TriggerEvent(null);
        }

        private void wizardPage_ShowFromNext(object sender, EventArgs e)
        {
            Wizard.NavigationPanel.Show();
            // Removes the interception added in PageActivated, so later closes get the wizard's
            // normal handling.
            Wizard.CloseFromCancel -= Wizard_CloseFromCancel;
        }

        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // Stored as the string "True".
            GlobalData.SetValue("INSTALLFINISHED", true.ToString(), "InstallationFinishWizardPage.WizardPage_PageActivated()");

            // Order matters: _runApp and _showDownloadManager must be set before
            // UpdateFinishPageViewModel reads them, and SetInstalledComponents writes into the
            // view model that call creates.
            Wizard.CloseFromCancel += Wizard_CloseFromCancel;
            
            _dependentPackId = InstallerManager.Instance.SetupFinishParams();            
            _runApp = InstallerManager.Instance.Parameters.ContainsKey("Run Application");
            _showDownloadManager = InstallerManager.Instance.Parameters.ContainsKey("Getting Started");
            UpdateWizardButtons();
            UpdateFinishPageViewModel();
            SetInstalledComponents();
        }

        private void UpdateWizardButtons()
        {
            // Next is offered only when configuration is supported; Cancel is labelled as skipping
            // configuration.
            Wizard.NextButton.Visible = SupportsConfiguration();
            Wizard.CancelButton.Visible = true;
            Wizard.CancelButton.Text = Properties.Resources.SkipConfigurationButtonText;
            Wizard.BackButton.Visible = false;
        }

        /// <summary>
        /// Modify runs and fresh installs use different component lists. Manufacturer mode always
        /// hides the summary. Otherwise an empty list hides it and the header says everything is
        /// installed; for example, zero components gives the all-installed text with the product
        /// name and version.
        /// </summary>
        private void SetInstalledComponents()
        {
            IEnumerable<string> installedComponents = new List<string>();
            if (InstallerManager.Instance.IsModify)
            {
                installedComponents = InstallationComponentHelper.GetInstalledComponentsOnModify();
            }
            else
            {
                installedComponents = InstallationComponentHelper.GetInstalledComponentsOnInstall();
            }

            //Added for manufacturer mode
            if (GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE"))
            {
                _viewModel.SummaryVisibility = false;
                _viewModel.HeaderInfo = string.Format(CultureInfo.InvariantCulture,
                                                      Properties.Resources.FinishInstallationPage_HardwareManufacturerMode,
                                                      VersionFormat.GenerateProductNameWithVersion());
            }
            else
            {
                if (installedComponents.Count() == 0)
                {
                    _viewModel.SummaryVisibility = false;
                    _viewModel.HeaderInfo = string.Format(CultureInfo.InvariantCulture, Properties.Resources.FinishInstallationPageAllInstalled, VersionFormat.GenerateProductNameWithVersion());
                }
                else
                {
                    // Replaces the empty summary the view model constructor created.
                    _viewModel.ContentViewModel = new InstallationSummaryControlViewModel(installedComponents);
                }
            }
        }

        /// <summary>
        /// Configuration support gives the single-computer variant with web and mobile addresses
        /// and skips everything else. Otherwise a modify run gets the modify variant and any other
        /// run the plain one. The open-client and download manager settings that follow then
        /// override the values those constructors set.
        /// </summary>
        private void UpdateFinishPageViewModel()
        {
            if (SupportsConfiguration())
            {
                _viewModel = new InstallationFinishPageViewModel(true, _installerManager);
                _wpfControl.DataContext = _viewModel;
            }
            else
            {
                if (InstallerManager.Instance.IsModify)
                {
                    _viewModel = new ModifiedInstallationFinishPageViewModel(_installerManager);
                    _wpfControl.DataContext = _viewModel;
                }
                else
                {
                    _viewModel = new InstallationFinishPageViewModel(false, _installerManager);
                    _wpfControl.DataContext = _viewModel;
                }
                //Added for manufacturer mode
                bool notHardwareManufacturerMode = InstallerManager.Instance.Parameters.ContainsKey("Run Application Title") &&
                                                   !GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE");

                // Open client is offered only when a client title exists and manufacturer mode is
                // off; its tick defaults to whether "Run Application" exists.
                _viewModel.OpenClientVisibility = notHardwareManufacturerMode;

                if (notHardwareManufacturerMode)
                {
                    _viewModel.OpenClient = _runApp;
                    _viewModel.ClientLabel = string.Format(CultureInfo.InvariantCulture, Properties.Resources.FinishPageOpenClientLabel, InstallerManager.Instance.Parameters["Run Application Title"]);
                }

                _viewModel.OpenDownloadManagerVisibility = _showDownloadManager;

                if (_showDownloadManager)
                {
                    // When the title key is present and equals the None link title, the label is
                    // the resource text; any other title, or no key, gives an empty string. For
                    // example, a title of "None" yields the resource text.
                    var downloadManagerLabel = InstallerManager.Instance.Parameters.ContainsKey("Getting Started Title")
                        ? (InstallerManager.Instance.Parameters["Getting Started Title"] == LinkTitleType.None.ToString()
                            ? (Properties.Resources.FinishInstallationPageOpenDownloadManager)
                            : "")
                        : "";
                    _viewModel.DownloadManagerLabel = downloadManagerLabel;
                }
            }
        }

        private static bool SupportsConfiguration()
        {
            string supportsConfigurationSetting;
            // True only when the key exists and parses as true; bool.Parse accepts "True" or
            // "false" in any letter case and throws FormatException on any other text.
            return GlobalData.TryGetValue("SUPPORTSCONFIGURATION", out supportsConfigurationSetting) && bool.Parse(supportsConfigurationSetting);
        }

        // **********************************
        // **********************************
        // Dispose
        // **********************************
        // **********************************
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose and only if it was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallationFinishWizardPage));
            this.SuspendLayout();
            // 
            // WizardPage
            // 
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.WizardPage, "WizardPage");
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("f3045f08-8bc0-44cc-86ef-7c9f2569ad4f");
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            this.WizardPage.ShowFromNext += new System.EventHandler(this.wizardPage_ShowFromNext);
            // 
            // InstallationFinishWizardPage
            // 
            this.Name = "WizardPageFinish";
            this.PageName = "FinishPage";
            this.ResumeLayout(false);
        }

        #endregion     

    }
}
