/*
 * Implements the WinForms prerequisites page. It fills its labels from localized resources and
 * takes its two link targets from the cached OEM resource package when the wizard passes
 * parameters. The wizard's Next button stays enabled only while the accept box is checked. The
 * page adds no parameters of its own: CollectParameters hands back the empty dictionary created in
 * the constructor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using VideoOS.Installer.Common;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Manager;
using VideoOS.Installer.UI.Framework;

namespace CheckDPCPrerequisitesPage
{
    public partial class CheckDPCPrerequisitesPageControl : WizardPageBase
    {
        #region private data

        private Dictionary<string, string> _parameters;
        #endregion

        #region Public methods
        public CheckDPCPrerequisitesPageControl()
        {
            InitializeComponent();
            // The handler only switches the resource culture; labels change text when the wizard
            // calls ReloadResources.
            CultureManager.Instance.CultureChanged += new CultureChangedEventHandler(Instance_CultureChanged);
            PageName = "CheckDPCPrerequisitesPage";
            _parameters = new Dictionary<string, string>();
            LoadResources();
        }

        private void Instance_CultureChanged(object sender, CultureChangedEventArgs e)
        {
            Properties.Resources.Culture = e.Culture;
        }
        private void LoadResources()
        {
            labelTitle.Text = Properties.Resources.StringHeading;
            labelReason.Text = Properties.Resources.StringReason;
            labelCheckCamerasHere.Text = Properties.Resources.StringCheckCamerasHere;
            labelNextAction.Text = Properties.Resources.StringNextAction;
            labelDownloadHere.Text = Properties.Resources.StringDownloadHere;
            checkBoxAccept.Text = Properties.Resources.StringCheckBoxAccept;

            // Each link is placed directly under its caption label. AutoSize can change a
            // caption's height when its text changes, so the tops are recomputed after every text
            // load.
            labelDriverListLink.Top = labelCheckCamerasHere.Top + labelCheckCamerasHere.Height;
            labelDownloadLink.Top = labelDownloadHere.Top + labelDownloadHere.Height;
        }

        public override void ReloadResources(System.Globalization.CultureInfo culture)
        {
            base.ReloadResources(culture);
            LoadResources();
        }
        /// <summary>
        /// Both links come from the shared package, so the first call may load and validate
        /// dp_resources.xml. Any failure, including a missing resource item, is rethrown as
        /// UIFrameworkErrorException.
        /// </summary>
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            try
            {
                string linkHref2 = CheckDPCPrerequisitesPageActions.OemResources.GetResourceItem("VendorDPDownloadLink").ResourceValueAsObject.ToString();
                labelDownloadLink.Text = linkHref2;
                labelDownloadLink.Tag = linkHref2;

                string linkHref1 = CheckDPCPrerequisitesPageActions.OemResources.GetResourceItem("VendorDPDriverListLink").ResourceValueAsObject.ToString();
                labelDriverListLink.Text = linkHref1;
                labelDriverListLink.Tag = linkHref1;

            }
            catch (System.Exception ex)
            {
                throw new UIFrameworkErrorException(ex, false);
            }
        }
        public override Dictionary<string, string> CollectParameters()
        {
            return _parameters;
        }
        #endregion

        #region Private methods
        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // Set on every activation, so returning to the page keeps Next in step with the
            // checkbox's current state.
            Wizard.NextEnabled = checkBoxAccept.Checked;
        }

        private void Wizard_checkBoxAccept_CheckedChanged(object sender, System.EventArgs e)
        {
            Wizard.NextEnabled = checkBoxAccept.Checked;
        }
        public void Wizard_DownloadLink_Clicked(object sender, System.EventArgs e)
        {
            // Starts the link text through the shell's default handler, so the text must be a
            // launchable address.
            System.Diagnostics.Process.Start(labelDownloadLink.Text);
        }
        private void Wizard_DriverListLink_Clicked(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(labelDriverListLink.Text);
        }
        #endregion
    }
}
