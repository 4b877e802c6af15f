// Stand-in for the product's licensing library (VideoOS.Licensing): the errors of a licence reader and the check of a
// software licence code (SLC) against the vendor code and the product version. The check itself is the licence
// engine's, which is not rebuilt: every code is refused (SLCInvalidException); only a test's own call may set Validator.
using System;

namespace VideoOS.Licensing
{
    [Serializable]
    public class FormatInvalidException : LicenseException
    {
        public FormatInvalidException(string message) : base(message)
        {
        }
    }

    [Serializable]
    public class ProductCodeInvalidException : LicenseException
    {
        public ProductCodeInvalidException(string message) : base(message)
        {
        }
    }

    [Serializable]
    public class SLCInvalidException : LicenseException
    {
        public SLCInvalidException(string message) : base(message)
        {
        }
    }

    public static class SLC
    {
        /// <summary>Checks (slc, vendorCode, major, minor) and throws when refused; null = refuse every code.</summary>
        public static Action<string, string, int, int> Validator { get; set; }

        public static void Validate(string slc, string vendorCode, int major, int minor)
        {
            if (Validator == null)
            {
                throw new SLCInvalidException("The licence code " + slc + " can't be validated here.");
            }
            Validator(slc, vendorCode, major, minor);
        }
    }
}
