using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using VideoOS.Installer.UI;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    /// <summary>
    /// The IIS website setup page, storing the chosen website settings when continuing
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:Identifiers should be cased correctly", Scope = "member", Target = "VideoOS.Installer.ServerPagesSetupPlugin.#IISSetupCorporatePage", Justification = "IIS is the way it is used by Northwind")]
    public class IISSetupCorporatePage : WizardPageIISSetup
    {
        private IContainer components;
        /// <summary>
        /// Constructor
        /// </summary>
        public IISSetupCorporatePage()
        {
            InitializeComponent();
            PageName = "IISSetupCorporatePage";
        }
        /// <summary>
        /// OnBeforeContinue
        /// </summary>
        /// <returns></returns>
        public override bool OnBeforeContinue()
        {
            // Registry and app settings are written only when the base page accepts the selection,
            // so a rejected choice leaves them untouched.
            var onBeforeContinue = base.OnBeforeContinue();
            if (onBeforeContinue)
            {
                // Registry is written before the management URLs; if it throws, the URLs are not
                // updated and the exception propagates.
                WebsiteHelper.CreateRegistryEntries(WebsiteToUse);
                // Zero for either port makes UpdateManagementAppSettings throw, so the site must
                // have both ports set.
                WebsiteHelper.UpdateManagementAppSettings(
                    WebsiteToUse.HttpPort,
                    WebsiteToUse.HttpsPort);

            }
            // Returns the base result unchanged; this override only adds side effects.
            return onBeforeContinue;
        }

        #region IDisposable overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Dispose", Justification = "Default Dispose method")]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }
}
