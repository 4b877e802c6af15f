// Stand-in for the product's licensing contracts (VideoOS.Common.Interfaces.Licensing): a licence document as the
// licence engine reads it from a licence file, and the loader that reads it. Only the members the installer calls.
using System.Collections.Generic;

namespace VideoOS.Common.Interfaces.Licensing
{
    public interface ILicenseDocument
    {
        string ProductName { get; }

        string ProductSku { get; }

        string SoftwareLicenseCode { get; }

        bool IsLicenseExpired { get; }

        IEnumerable<string> AllFeatureNames { get; }
    }

    public interface ILicenseLoader
    {
        ILicenseDocument ImportLicenseFile(string fileName);
    }
}
