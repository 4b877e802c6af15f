/*
 * Contract for supplying the list of device entries.
 */
using System.Collections.Generic;

namespace VideoOS.Plugins.Common
{
    public interface IDevicesEntryProvider
    {
        IEnumerable<DeviceEntry> GetDeviceEntries();
    }
}
