using VideoOS.Reporting.Web.Plugin.Live;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Wraps the device list together with the combined used space of all devices.
    /// </summary>
    public class DeviceStatusResult
    {
        /// <summary>
        /// Gets or sets the device status
        /// </summary>
        public DeviceStatus[] DeviceStatus { get; set; }

        /// <summary>
        /// Gets or sets the total device used space
        /// </summary>
        public float TotalUsedSpace { get; set; }

        /// <summary>
        /// Gets or sets total device used space unit
        /// </summary>
        public Unit TotalUsedSpaceUnit { get; set; }
    }
}
