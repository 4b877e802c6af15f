// The transaction add-on's OEM resources (VideoOS.Transact.Common.Resources): its names built on the product
// branding that VideoOS.Common.Integration.OemResources holds. No banner images ship with it.
using System.Drawing;
using VideoOS.Common.Integration;

namespace VideoOS.Transact.Common.Resources
{
    public class OemResourcePackageHelper
    {
        private const string AddOnName = "Transact";

        public string GetResourceString(string name)
        {
            var app = OemResources.Instance.App;
            switch (name)
            {
                case "Manufacturer": return app.CompanyName;
                case "TransactProductNameShort": return AddOnName;
                case "TransactProductName":
                case "TransactProductNamePlain": return app.CompanyName + " " + AddOnName;
                case "SmartClientProductName": return app.CompanyName + " Client";
                default: return app.LookupResourceString(name);
            }
        }

        public Image GetResourceImage(string name) => null;
    }
}
