// Stands in for the host SDK (VideoOS.Platform.ProductDefinition): how a plug-in names its product to the host's
// licensing. Only kept; the licence itself stays with the host (see License.cs).
using System;

namespace VideoOS.Platform
{
    public class ProductDefinition
    {
        public ProductDefinition(string name, string productCode, string licenseCode, string version, Guid id)
        {
            Name = name; ProductCode = productCode; LicenseCode = licenseCode; Version = version; Id = id;
        }
        public string Name { get; }
        public string ProductCode { get; }
        public string LicenseCode { get; }
        public string Version { get; }
        public Guid Id { get; }
    }
}
