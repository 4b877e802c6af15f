using VideoOS.Common.Integration;

namespace VideoOS.Plugins.Common.OEM
{
    /// <summary>
    /// Branding texts read from the product's OEM resources by key; a key the OEM table does not
    /// set falls back to a name built from the company name.
    /// </summary>
    public class OemResourcesController : IOemResourcesController
    {
        private static string CompanyName => OemResources.Instance.App.CompanyName;

        public string COMMON_SMARTCLIENT_APPNAME => GetResourceString(nameof(COMMON_SMARTCLIENT_APPNAME), SmartClientProductName);
        public string ManagerApplicationName => GetResourceString(nameof(ManagerApplicationName), CompanyName + " " + OemResources.Instance.Manager.ApplicationNameShort);
        public string SmartClientProductName => GetResourceString(nameof(SmartClientProductName), CompanyName + " " + SmartClientProductNameShort);
        public string SmartClientProductNameShort => GetResourceString(nameof(SmartClientProductNameShort), "Smart Client");
        public string ManufacturerName => GetResourceString(nameof(ManufacturerName), CompanyName);

        /// <summary>
        /// The OEM value for the key, or the fallback (empty by default) when the key is not set.
        /// </summary>
        protected string GetResourceString(string key, string fallback = "")
        {
            var value = OemResources.Instance.App.LookupResourceString(key);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
