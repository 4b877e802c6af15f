// Stand-in for the installer framework's VideoOS.Installer.UI: the installer's IIS page, where the user picks the
// web site (IISSetupPageActions.InstalledWebsites) for the management server. The choice goes into the installer
// data under the same names the IIS page actions use.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Installer.UI.Framework;
using VideoOS.Installer.UI.Framework.IISSetup;

namespace VideoOS.Installer.UI
{
    public class WizardPageIISSetup : WizardPageBase
    {
        private readonly ListBox _sites = new ListBox { Dock = DockStyle.Fill };

        public WizardPageIISSetup()
        {
            WizardPage.Controls.Add(_sites);
            _sites.SelectedIndexChanged += (s, e) => WebsiteToUse = _sites.SelectedItem as SiteInfo;
        }

        public SiteInfo WebsiteToUse { get; protected set; }

        public override void SetParameters(Dictionary<string, string> parameters)
        {
            _sites.Items.Clear();
            _sites.Items.AddRange(IISSetupPageActions.InstalledWebsites.Cast<object>().ToArray());
            if (parameters != null && parameters.TryGetValue("WebSiteId", out string id))
            {
                WebsiteToUse = IISSetupPageActions.InstalledWebsites.FirstOrDefault(s => s.Id == id);
                _sites.SelectedItem = WebsiteToUse;
            }
        }

        public override bool OnBeforeContinue()
        {
            if (WebsiteToUse == null)
            {
                MessageHelper.ShowInstallerMessageBox(Text, "Select a web site.", InstallerMessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        public override Dictionary<string, string> CollectParameters()
        {
            var result = new Dictionary<string, string>();
            if (WebsiteToUse != null)
            {
                result["WebSiteId"] = WebsiteToUse.Id;
                result["WebSiteName"] = WebsiteToUse.Name;
                result["WebSiteAddress"] = WebsiteToUse.Address;
                result["WebSitePort"] = WebsiteToUse.HttpPort.ToString(CultureInfo.InvariantCulture);
                result["WebSiteSecurePort"] = WebsiteToUse.HttpsPort.ToString(CultureInfo.InvariantCulture);
            }
            return result;
        }
    }
}
