/*
 * Contract reporting device license counts and listing licensed and assigned devices, with
 * optional use of a cache for the licensed list.
 */
using System.Collections.Generic;

namespace VideoOS.Plugins.Common.License
{
    public interface ILicensedDevicesReader
    {
        int TrialDevicesNumber { get; }
        int ActiveDevicesNumber { get; }
        int AvailableDevicesNumber { get; }
        int MaximumDevices { get; }
        
        IEnumerable<LicenseDeviceEntry> GetLicensedDevices(bool useCache = false);
        IEnumerable<LicenseDeviceEntry> GetAssignedDevices();
    }
}
