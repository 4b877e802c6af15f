// Stand-in for the installer framework's VideoOS.Installer.UI.Framework.IISSetup: the actions of the installer's IIS
// page. Before the page, a plug-in may pick the web site itself (SelectWebsiteToUse); when it does and accepts it
// (AfterWebSiteSelected) the site goes into the installer data (WebSiteId, WebSiteName, WebSiteAddress, WebSitePort,
// WebSiteSecurePort) and the page is not shown. Websites are the IIS sites of this machine: IIS does not run here,
// so the list stays empty unless the host fills it.
using System.Collections.Generic;
using System.Globalization;
using VideoOS.Installer.Common;

namespace VideoOS.Installer.UI.Framework.IISSetup
{
    public abstract class IISSetupPageActions : PageSetupActionsBase
    {
        public static List<SiteInfo> InstalledWebsites { get; } = new List<SiteInfo>();

        public override string PageName => "IISSetupPage";

        protected IEnumerable<SiteInfo> Websites => InstalledWebsites;

        public override bool BeforeActivatePage(Dictionary<string, string> parameters)
        {
            SiteInfo site = SelectWebsiteToUse();
            if (site != null && AfterWebSiteSelected(ref site))
            {
                UpdateIisValues(site, GetType().Name + ".BeforeActivatePage()");
                return false;
            }
            return true;
        }

        public virtual bool AfterWebSiteSelected(ref SiteInfo websiteToUse) => websiteToUse != null;

        protected virtual SiteInfo SelectWebsiteToUse() => null;

        /// <summary>A site from the installer data (WebSiteId, WebSiteName, WebSitePort ...), for an installation without IIS sites.</summary>
        protected SiteInfo CreateFakeSiteInfo(Dictionary<string, string> parameters)
        {
            string Get(string key, string fallback) => parameters != null && parameters.TryGetValue(key, out string value) && !string.IsNullOrEmpty(value) ? value : fallback;
            return new SiteInfo(Get("WebSiteId", "1"), Get("WebSiteName", "Default Web Site"), Get("WebSiteAddress", "*"),
                int.Parse(Get("WebSitePort", "80"), CultureInfo.InvariantCulture), int.Parse(Get("WebSiteSecurePort", "443"), CultureInfo.InvariantCulture),
                (int)SiteObjectState.Started);
        }

        protected void UpdateIisValues(SiteInfo site, string location)
        {
            GlobalData.SetValue("WebSiteId", site.Id, location);
            GlobalData.SetValue("WebSiteName", site.Name, location);
            GlobalData.SetValue("WebSiteAddress", site.Address, location);
            GlobalData.SetValue("WebSitePort", site.HttpPort.ToString(CultureInfo.InvariantCulture), location);
            GlobalData.SetValue("WebSiteSecurePort", site.HttpsPort.ToString(CultureInfo.InvariantCulture), location);
        }
    }
}
