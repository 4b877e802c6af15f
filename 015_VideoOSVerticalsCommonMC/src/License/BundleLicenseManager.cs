/*
 * Aggregates license state for one bundle through one PluginLicenseManager per plugin. The bundle
 * counts as licensed only when every plugin manager is licensed. Device counts and device queries
 * are answered by the first plugin's manager alone, so the plugins of a bundle share one device
 * pool. License requests are collected from every plugin, and saved devices are sent to each
 * plugin.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.License;
using VideoOS.Plugins.Common.MC.License;
using VideoOS.Platform.License;
using VideoOS.Plugins.Common.Permission;
using ILicensePermissionProvider = VideoOS.Plugins.Common.Permission.ILicensePermissionProvider;
using VideoOS.Plugins.Common.Platform;
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Verticals.Common.MC.License
{
    public class BundleLicenseManager : ILicensedDevicesManager, ILicensePermissionProvider
    {
        /// <summary>
        /// Built by a deferred Select, so each enumeration constructs fresh PluginLicenseManager
        /// objects from the current Bundle.Plugins and nothing is cached between calls.
        /// </summary>
        private readonly IEnumerable<PluginLicenseManager> _pluginLicenseManagers;

        public IBundleAdmin Bundle { get; }
        /// <summary>
        /// Any() makes a bundle with no plugins count as unlicensed, because All alone returns true
        /// on an empty sequence.
        /// </summary>
        public bool IsLicensed => _pluginLicenseManagers.Any() && _pluginLicenseManagers.All(x => x.IsLicensed);
        /// <summary>
        /// Falls back to 0 when the bundle has no plugins, and the other device members below
        /// follow the same first-plugin rule.
        /// </summary>
        public int TrialDevicesNumber => _pluginLicenseManagers.FirstOrDefault()?.TrialDevicesNumber ?? 0;
        public int ActiveDevicesNumber => _pluginLicenseManagers.FirstOrDefault()?.ActiveDevicesNumber ?? 0;
        public int AvailableDevicesNumber => _pluginLicenseManagers.FirstOrDefault()?.AvailableDevicesNumber ?? 0;
        public int MaximumDevices => _pluginLicenseManagers.FirstOrDefault()?.MaximumDevices ?? 0;

        public BundleLicenseManager([NotNull] IBundleAdmin bundle, [NotNull] ILicenseWrapper licenseWrapper, [NotNull] IPlatformProvider platformProvider)
        {
            Bundle = bundle;
            _pluginLicenseManagers = Bundle.Plugins.Select(x =>
                new PluginLicenseManager(x.Info.Id, x.Info.LicenseType, licenseWrapper, platformProvider));
        }

        public Collection<LicenseInformation> GetLicenseRequests()
        {
            var licenseRequests = new Collection<LicenseInformation>();
            foreach (var license in _pluginLicenseManagers)
            {
                var licenseRequest = license.LicenseRequest;
                // Plugins that produce no request are skipped, so the collection can be shorter
                // than the plugin list, or empty.
                if (licenseRequest != null) licenseRequests.Add(licenseRequest);
            }
            return licenseRequests;
        }

        public bool IsPluginLicensed(Guid pluginId)
        {
            // An id that is not in the bundle gives false, and with repeated ids the first
            // matching plugin decides.
            return _pluginLicenseManagers.FirstOrDefault(x => x.PluginId == pluginId)?.IsLicensed ?? false;
        }

        public IEnumerable<LicenseDeviceEntry> GetLicensedDevices(bool useCache = false)
        {
            return _pluginLicenseManagers.FirstOrDefault()?.GetLicensedDevices(useCache) ?? new List<LicenseDeviceEntry>();
        }

        public IEnumerable<LicenseDeviceEntry> GetAssignedDevices()
        {
            return _pluginLicenseManagers.FirstOrDefault()?.GetAssignedDevices() ?? new List<LicenseDeviceEntry>();
        }

        public void SaveLicensedDevices(IEnumerable<DeviceEntry> devices)
        {
            _pluginLicenseManagers?.ForEach(x => x.SaveLicensedDevices(devices));
        }

        public bool IsDeviceLicensed(Guid deviceId, bool useCache = false)
        {
            return _pluginLicenseManagers.FirstOrDefault()?.IsDeviceLicensed(deviceId, useCache) ?? false;
        }

        public bool IsAnyDeviceLicensed(bool useCache = false)
        {
            return _pluginLicenseManagers.FirstOrDefault()?.IsAnyDeviceLicensed(useCache) ?? false;
        }
    }
}
