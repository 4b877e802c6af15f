/*
 * Shows the closing page of the system configuration flow: a WinForms wizard page hosts a WPF
 * FinishPageControl and binds it to a ConfigurationFinishPageViewModel. SetParameters turns the
 * string parameters it receives into up to three summary sections (added hardware, added users,
 * failed users) and hands them to the view model. Activating the page registers a close
 * interception, fetches the dependent package id, hides Next and Back, and fills the client label.
 * Cancel is the way out: OnBeforeCancel launches the client using the package id captured at
 * activation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VideoOS.Installer.Manager;
using VideoOS.Installer.UI;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public class ConfigurationFinishWizardPage : WizardPageBase
    {
        /// <summary>
        /// Flow id assigned in the constructor, replacing the one InitializeComponent puts on
        /// WizardPage.
        /// </summary>
        private static readonly Guid FinishedConfigurationPageFlowId = new Guid("3101CF9D-75AA-4856-BCB6-70BC46D30A25");
        private IInstallerManager _installerManager = new InternalInstallerManager();
        /// <summary>
        /// Filled on every activation from SetupFinishParams and read by PostCloseAction; it stays
        /// null if the page is cancelled before any activation.
        /// </summary>
        private string _dependentPackId;
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private FinishPageControl _wpfControl;
        private ConfigurationFinishPageViewModel _viewModel;
        private System.ComponentModel.IContainer components;

        public ConfigurationFinishWizardPage()
        {
            // InitializeComponent runs first, so the name, page name and flow id assigned after it
            // override the designer values.
            InitializeComponent();

            PageName = "FinishConfigurationPage";
            Name = "FinishConfigurationPage";
            WizardPage.FlowId = FinishedConfigurationPageFlowId;
          
            // Modify and uninstall runs do not mark this as the finish page; every other run does.
            if (InstallerManager.Instance.IsModify || InstallerManager.Instance.IsUninstall)
            {
                WizardPage.FinishPage = false;
            }
            else
            {
                WizardPage.FinishPage = true;
            }

            // WPF content cannot sit in a WinForms control directly, so an ElementHost docked to
            // fill the page carries the FinishPageControl.
            _elementHost = new System.Windows.Forms.Integration.ElementHost();
            _elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            WizardPage.Controls.Add(_elementHost);
            _wpfControl = new FinishPageControl();
            _elementHost.Child = _wpfControl;

            // LoadResources needs _wpfControl to exist already, because it sets its DataContext.
            LoadResources();            
        }

        /// <summary>
        /// Creates a fresh view model and binds it; this runs at construction and on every culture
        /// change. Summaries or labels that SetParameters or activation placed on the previous
        /// model are not copied to the new one.
        /// </summary>
        private void LoadResources()
        {            
            _viewModel = new ConfigurationFinishPageViewModel(_installerManager);
            _wpfControl.DataContext = _viewModel;
        }

        public override void ReloadResources(CultureInfo culture)
        {
            base.ReloadResources(culture);          
            LoadResources();
        }

        /// <summary>
        /// Closing through Cancel launches the client for the package id captured at the last
        /// activation.
        /// </summary>
        public override void OnBeforeCancel()
        {                      
            PostCloseAction();
        }

        /// <summary>
        /// Builds the sections in a fixed order: hardware always first, then added users if any,
        /// then failed users if that key was supplied. For example, parameters holding only the
        /// added-users key give an empty hardware section showing its empty-summary description,
        /// followed by a users section. Null parameters throw.
        /// </summary>
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            var summaries = new List<SingleSummaryControlViewModel>();
            var hardware = GetHardwareSummary(parameters);
            summaries.Add(hardware);

            var users = GetUserSummary(parameters);
            if (users != null)
            {
                summaries.Add(users);
            }

            var failedUsers = GetFailedUserSummary(parameters);
            if (failedUsers != null)
            {
                summaries.Add(failedUsers);
            }

            SetConfiguredContent(_viewModel, summaries);
        }
        /// <summary>
        /// Never returns null: when the key is missing the list stays empty and the view shows
        /// EmptySummaryDescription instead.
        /// </summary>
        private static SingleSummaryControlViewModel GetHardwareSummary(Dictionary<string, string> parameters)
        {
            var configuredHw = new List<string>();
            var paramsString = string.Empty;
            if (parameters.TryGetValue(ServerParameters.ConfiguredHardware.ToString(), out paramsString))
            {                               
                // Only entries marked Added are listed, by name, sorted with the default string
                // comparer.
                configuredHw = HardwareConfigurations.GetFromXml(paramsString).Where(h => h.Added).Select(c => c.Name).OrderBy(n => n).ToList();
            }

            return new SingleSummaryControlViewModel(configuredHw, Properties.Resources.ConfigurationSummaryCameraHeader)
            {
                EmptySummaryDescription = Properties.Resources.FinishConfigurationPageNoHardwareDescription
            };
        }

        /// <summary>
        /// Returns null when the key is missing or the CSV yields no names, so SetParameters leaves
        /// the users section out.
        /// </summary>
        private static SingleSummaryControlViewModel GetUserSummary(Dictionary<string, string> parameters)
        {
            var configuredUsers = new List<string>();
            var paramsString = string.Empty;
            if (parameters.TryGetValue(ServerParameters.AddedUsers.ToString(), out paramsString))
            {
                configuredUsers = SystemConfigurationHelper.ConvertCsvStringToCollection(paramsString).OrderBy(u => u).ToList();
            }

            if (configuredUsers.Count() > 0)
            {
                return new SingleSummaryControlViewModel(configuredUsers, Properties.Resources.ConfigurationSummaryUserHeader);
            }
            return null;
        }

        /// <summary>
        /// Unlike the users section, this returns a section whenever the key exists, even if the
        /// CSV holds no names; only a missing key yields null.
        /// </summary>
        private static SingleSummaryControlViewModel GetFailedUserSummary(Dictionary<string, string> parameters)
        {
            var paramsString = string.Empty;
            if (parameters.TryGetValue(ServerParameters.FailedUsers.ToString(), out paramsString))
            {
                return new SingleSummaryControlViewModel(SystemConfigurationHelper.ConvertCsvStringToCollection(paramsString).OrderBy(f => f), Properties.Resources.ConfigurationSummaryUserFailedHeader);
            }
            return null;
        }

        private void PostCloseAction()
        {
            ApplicationLaunchHelper.OpenClientAction(_dependentPackId, InstallerManager.Instance);
        }

        /// <summary>
        /// Vetoes the wizard's own close and raises a flow event with no argument instead, leaving
        /// the transition to the flow manager.
        /// </summary>
        private void Wizard_CloseFromCancel(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            FlowManager.TriggerEvent(null);
        }

        private void wizardPage_ShowFromNext(object sender, EventArgs e)
        {
            Wizard.NavigationPanel.Show();           
        }

        /// <summary>
        /// Order matters: the package id must be stored before PostCloseAction can use it, and
        /// UpdateFinishPageProperties writes into the view model created in the constructor.
        /// </summary>
        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            Wizard.CloseFromCancel += Wizard_CloseFromCancel;
            _dependentPackId = InstallerManager.Instance.SetupFinishParams();
            UpdateWizardButtons();
            UpdateFinishPageProperties();
        }

        /// <summary>
        /// Only Cancel stays visible, relabelled as the close-after-configuration button, so it is
        /// the single way out of this page.
        /// </summary>
        private void UpdateWizardButtons()
        {
            Wizard.CancelButton.Visible = true;
            Wizard.CancelButton.Text = Properties.Resources.CloseAfterConfigurationButtonText;
            Wizard.NextButton.Visible = false;
            Wizard.BackButton.Visible = false;
        }

        /// <summary>
        /// Wraps the sections, in the order given, into one summary view model and hands it to the
        /// page view model.
        /// </summary>
        private static void SetConfiguredContent(ConfigurationFinishPageViewModel viewModel, List<SingleSummaryControlViewModel> summaries)
        {
            viewModel.SetSummary(new ConfigurationSummaryControlViewModel(summaries));
        }

        private void UpdateFinishPageProperties()
        {
            // Formats the label with the invariant culture, using the "Run Application Title"
            // parameter as the client name.
            _viewModel.ClientLabel = string.Format(CultureInfo.InvariantCulture, Properties.Resources.FinishPageOpenClientLabel, InstallerManager.Instance.Parameters["Run Application Title"]);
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
            this.WizardPage.FlowId = new System.Guid("f3045f08-8bc0-44cc-86ef-7c9f2569ad4f");
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            this.WizardPage.ShowFromNext += new System.EventHandler(this.wizardPage_ShowFromNext);
            // 
            // ConfigurationFinishWizardPage
            // 
            this.Name = "WizardPageFinish";
            this.PageName = "FinishPage";
            this.ResumeLayout(false);
        }

        #endregion     

    }
}
