// Stand-in for the product's licensing contract (VideoOS.Licensing) as the installer's licence providers use it:
// the outcome of a licence check, and the error a licence reader raises. It checks nothing itself.
using System;

namespace VideoOS.Licensing
{
    public enum LicenseStatus
    {
        Success,
        LicenseNotFound,
        InvalidLicense,
        ExpiredLicense,
        ProductCodeInvalid
    }

    [Serializable]
    public class LicenseException : Exception
    {
        public LicenseException()
        {
        }

        public LicenseException(string message) : base(message)
        {
        }

        public LicenseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
