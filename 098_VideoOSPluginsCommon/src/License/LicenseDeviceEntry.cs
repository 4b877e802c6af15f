using System;

namespace VideoOS.Plugins.Common.License
{
    /// <summary>
    /// A device listed in a plug-in license, with whether it runs on a trial.
    /// </summary>
    public class LicenseDeviceEntry : DeviceEntry
    {
        public bool IsTrial { get; }

        public LicenseDeviceEntry(Guid deviceId, string deviceName, bool isTrial) : base(deviceId, deviceName)
        {
            IsTrial = isTrial;
        }
    }
}
