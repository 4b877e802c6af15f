/*
 * One installed product: its display name and its expiration date, both kept as raw text.
 */
namespace VideoOS.IM.Server.Service.Licenses.DTOs
{
    internal sealed class LicenseInstalledProduct
    {
        public string DisplayName { get; set; }
        public string ExpirationDate { get; set; }
    }
}
