/*
 * Saves which devices use a plugin's license. SaveLicensedDevices takes the current license
 * information from the base reader, rebuilds its item list from the given devices, then passes it
 * to the license wrapper to persist. The rebuild stops adding devices once the list size equals
 * the license counter. A device is marked as trial when the license is in trial mode or the device
 * was not a non-trial item before the rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VideoOS.Plugins.Common.License;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Platform.License;

namespace VideoOS.Plugins.Common.MC.License
{
    /// <summary>
    /// This class provides the way to save and read used license for a plugin.
    /// </summary>
    public class PluginLicenseManager: PluginLicenseReader, ILicensedDevicesManager 
    {
        private readonly object _licenseLock = new object();
        
        /// <summary>
        /// Creates an instance of the PluginLicenseManager class.
        /// </summary>
        public PluginLicenseManager(Guid pluginId, string licenseType, ILicenseWrapper licenseWrapper, IPlatformProvider platformProvider) :base(pluginId, licenseType, licenseWrapper, platformProvider)
        {
        }

        /// <inheritdoc/>
        public void SaveLicensedDevices(IEnumerable<DeviceEntry> devices)
        {
            var license = LicenseInfo;
            InsertDevicesInLicenseInformation(license, devices);
            _licenseWrapper.SaveLicenseInformation(license);
        }

        private void InsertDevicesInLicenseInformation(LicenseInformation license, IEnumerable<DeviceEntry> devices)
        {
            // Non-trial ids are captured before the list is cleared, so a device stays fully
            // licensed only if it already was.
            var licensed = new HashSet<string>(license.ItemIdentifications.Where(i => i.ItemTrial == false).Select(i => i.Id));

            lock (_licenseLock)
            {
                license.ItemIdentifications.Clear();

                foreach (var device in devices)
                {
                    // With Counter 2 and three devices, the first two are added and the loop
                    // returns before the third; the caller still saves the list.
                    if (license.ItemIdentifications.Count == license.Counter)
                    {
                        return;
                    }
                    // The upper-cased id is both stored and looked up in the set of previous
                    // non-trial ids.
                    var deviceId = device.DeviceId.ToString().ToUpperInvariant();
                    
                    license.ItemIdentifications.Add(
                        new LicenseItem
                        {
                            Id = deviceId,
                            Name = device.DeviceName,
                            ItemTrial = license.TrialMode || !licensed.Contains(deviceId),
                            ItemTrialEnd = license.Expire
                        }
                    );
                }
            }
        }
    }
}
