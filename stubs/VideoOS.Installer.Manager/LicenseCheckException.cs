// Stand-in for the installer framework's VideoOS.Installer.Manager: a failed licence check, with what to tell the user.
using System;

namespace VideoOS.Installer.Manager
{
    [Serializable]
    public class LicenseCheckException : Exception
    {
        public LicenseCheckException(string licenseType, string licenseMessage) : base(licenseMessage)
        {
            LicenseType = licenseType;
            LicenseMessage = licenseMessage;
        }

        public string LicenseType { get; }

        public string LicenseMessage { get; }
    }
}
