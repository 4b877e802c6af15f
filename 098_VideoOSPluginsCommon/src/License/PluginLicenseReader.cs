/*
 * Every count and device list derives from LicenseInfo, which asks the wrapper again on each read,
 * so one property can query the host more than once. IsLicensed gates GetLicensedDevices, while
 * GetAssignedDevices lists every item regardless. Items whose ids are not Guids are dropped from
 * the device lists but still counted by the number properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform.License;
using VideoOS.Plugins.Common.Platform;

namespace VideoOS.Plugins.Common.License
{
    /// <summary>
    /// Reads one plug-in's license from the host. Without license information from the host the
    /// plug-in and all its devices are unlicensed; a trial device counts only until its trial end.
    /// </summary>
    public class PluginLicenseReader : IPluginLicenseReader, Permission.ILicensePermissionProvider
    {
        protected readonly ILicenseWrapper _licenseWrapper;
        protected readonly IPlatformProvider _platformProvider;
        private readonly string _licenseType;

        public PluginLicenseReader(Guid pluginId, string licenseType, ILicenseWrapper licenseWrapper, IPlatformProvider platformProvider)
        {
            PluginId = pluginId;
            _licenseType = licenseType;
            _licenseWrapper = licenseWrapper;
            _platformProvider = platformProvider;
        }

        public Guid PluginId { get; }

        /// <summary>
        /// Read fresh on every access.
        /// </summary>
        public LicenseInformation LicenseInfo => _licenseWrapper.GetLicenseInformation(PluginId, _licenseType);

        /// <summary>
        /// A new request object each time, with Name set to the license type.
        /// </summary>
        public LicenseInformation LicenseRequest => new LicenseInformation { PluginId = PluginId, LicenseType = _licenseType, Name = _licenseType };

        public bool IsLicensed
        {
            get
            {
                var license = LicenseInfo;
                // A non-trial license counts whatever its Expire; a trial counts only while Expire
                // is later than the local clock.
                return license != null && (!license.TrialMode || license.Expire > DateTime.Now);
            }
        }

        public int TrialDevicesNumber => Items().Count(i => i.ItemTrial);
        public int ActiveDevicesNumber => Items().Count(i => !i.ItemTrial);
        /// <summary>
        /// Zero when the host has no license information.
        /// </summary>
        public int MaximumDevices => LicenseInfo?.Counter ?? 0;
        /// <summary>
        /// Counter 10 with 12 assigned items gives 0 rather than -2; trial items count against the
        /// limit too.
        /// </summary>
        public int AvailableDevicesNumber => Math.Max(0, MaximumDevices - Items().Count());

        /// <summary>
        /// A call with only an id binds to this exact overload over the optional-parameter one, and
        /// forwards false.
        /// </summary>
        public bool IsDeviceLicensed(Guid deviceId) => IsDeviceLicensed(deviceId, false);

        public bool IsDeviceLicensed(Guid deviceId, bool useCache = false)
        {
            return GetLicensedDevices(useCache).Any(d => d.DeviceId == deviceId);
        }

        public bool IsAnyDeviceLicensed(bool useCache = false) => GetLicensedDevices(useCache).Any();

        /// <summary>
        /// The assigned devices that may run now: fully licensed ones and trials not yet ended.
        /// </summary>
        public IEnumerable<LicenseDeviceEntry> GetLicensedDevices(bool useCache = false)
        {
            // An unlicensed plug-in yields no devices even when items are assigned.
            if (!IsLicensed) return Enumerable.Empty<LicenseDeviceEntry>();
            // A trial item whose trial end has passed on the local clock is left out.
            return ToEntries(Items().Where(i => !i.ItemTrial || i.ItemTrialEnd > DateTime.Now));
        }

        public IEnumerable<LicenseDeviceEntry> GetAssignedDevices() => ToEntries(Items());

        /// <summary>
        /// Empty when the host returns no license information or no item list.
        /// </summary>
        private IEnumerable<LicenseItem> Items() =>
            (IEnumerable<LicenseItem>)LicenseInfo?.ItemIdentifications ?? Enumerable.Empty<LicenseItem>();

        /// <summary>
        /// Items whose Id does not parse as a Guid are dropped; the group name stays null, and
        /// ToList fixes the entries so later enumeration does not rerun the filter.
        /// </summary>
        private static IEnumerable<LicenseDeviceEntry> ToEntries(IEnumerable<LicenseItem> items) =>
            items.Where(i => Guid.TryParse(i.Id, out _)).Select(i => new LicenseDeviceEntry(Guid.Parse(i.Id), i.Name, i.ItemTrial)).ToList();
    }
}
