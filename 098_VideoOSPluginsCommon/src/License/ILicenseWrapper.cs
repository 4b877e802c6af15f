/*
 * Contract for reading license information by plugin id and license type, and for saving it back.
 */
using System;
using VideoOS.Platform.License;

namespace VideoOS.Plugins.Common.License
{
    public interface ILicenseWrapper
    {
        LicenseInformation GetLicenseInformation(Guid pluginId, string licenseType);
        void SaveLicenseInformation(LicenseInformation licenseInformation);
    }
}
