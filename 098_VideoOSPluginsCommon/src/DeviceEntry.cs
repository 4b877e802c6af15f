using System;

namespace VideoOS.Plugins.Common
{
    /// <summary>
    /// One device a plug-in works with: its id, display name and the group it is shown under.
    /// </summary>
    public class DeviceEntry
    {
        public Guid DeviceId { get; }
        public string DeviceName { get; }
        public string GroupName { get; }

        public DeviceEntry(Guid deviceId, string deviceName = null, string groupName = null)
        {
            DeviceId = deviceId;
            DeviceName = deviceName;
            GroupName = groupName;
        }
    }
}
