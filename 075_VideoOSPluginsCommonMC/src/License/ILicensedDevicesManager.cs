using System.Collections.Generic;
using VideoOS.Plugins.Common.License;

namespace VideoOS.Plugins.Common.MC.License
{
    /// <summary>
    /// Provides save method for Licensed Devices
    /// </summary>
    public interface ILicensedDevicesManager : ILicensedDevicesReader
    {
        /// <summary>
        /// Save devices that are actually licensed from the list.
        /// If less devices are licensed than the whole list then only first "count" is saved.
        /// </summary>
        /// <param name="devices">List of devices</param>
        void SaveLicensedDevices(IEnumerable<DeviceEntry> devices);
    }
}
