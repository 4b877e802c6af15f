/*
 * Describes the branding a service exposes: company, brand and mobile product names, a client
 * scheme, colors, logos and a favicon.
 */
using VideoOS.Utilities.OemResource;

namespace VideoOS.ShareService.Oem
{
    public interface IOemResources
    {
        string CompanyName { get; }
        string BrandName { get; }
        string MobileProductName { get; }
        string MobileClientScheme { get; }
        System.Drawing.Color TextColor { get; }
        System.Drawing.Color BackgroundColor { get; }
        System.Drawing.Color SecondaryBackgroundColor { get; }
        System.Drawing.Color ButtonColor { get; }
        /// <summary>
        /// Logos are vector resources, whereas Favicon is a plain string.
        /// </summary>
        VectorGraphicsResource CompanyLogo { get; }
        VectorGraphicsResource MobileLogo { get; }
        string Favicon { get; }
    }
}
