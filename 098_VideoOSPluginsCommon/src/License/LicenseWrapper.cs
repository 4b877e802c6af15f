/*
 * Passes license reads and saves straight to LicenseManager.Instance; PluginLicenseReader reaches
 * the license manager only through this interface.
 */
using System;
using VideoOS.Platform.License;
using VideoOS.Plugins.Common.Platform;

namespace VideoOS.Plugins.Common.License
{
    /// <summary>
    /// Reads and stores plug-in license information through the host's license manager.
    /// </summary>
    public sealed class LicenseWrapper : ILicenseWrapper
    {
        private readonly IPlatformProvider _platformProvider;

        public LicenseWrapper(IPlatformProvider platformProvider)
        {
            _platformProvider = platformProvider;
        }

        public LicenseInformation GetLicenseInformation(Guid pluginId, string licenseType)
        {
            // Asks the manager anew on every call; nothing is cached here.
            return LicenseManager.Instance.GetLicenseInformation(pluginId, licenseType);
        }

        public void SaveLicenseInformation(LicenseInformation licenseInformation)
        {
            // Hands the object to the manager as given.
            LicenseManager.Instance.SaveLicenseInformation(licenseInformation);
        }
    }
}
