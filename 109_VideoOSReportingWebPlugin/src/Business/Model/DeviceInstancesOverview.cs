namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Device instances
    /// </summary>
    public class DeviceInstancesOverview
    {
        /// <summary>
        /// The network load instance Id
        /// </summary>
        public int NetworkLoadInstanceId
        {
            get; set;
        }

        /// <summary>
        /// The storage usage counter instance for the device.
        /// </summary>
        public int StorageUsageInstanceId
        {
            get; set;
        }
    }
}
