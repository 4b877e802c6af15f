using VideoOS.Reporting.Web.Plugin.Live;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Disk overview
    /// </summary>
    public class DiskOverview
    {
        /// <summary>
        /// The disk name
        /// </summary>
        public string DiskName
        {
            get; set;
        }

        /// <summary>
        /// The data used by media
        /// </summary>
        public DiskCounter MediaDataUsed
        {
            // MediaDataUsed, OtherDataUsed and FreeData each carry their own unit, so their values
            // can be compared only after they are converted to a common unit.
            get; set;
        }

        /// <summary>
        /// The data used other then media
        /// </summary>
        public DiskCounter OtherDataUsed
        {
            get; set;
        }

        /// <summary>
        /// The data free
        /// </summary>
        public DiskCounter FreeData
        {
            get; set;
        }

        /// <summary>
        /// The total disk size
        /// </summary>
        public float TotalDataSize
        {
            // Scaled value. It must be read together with TotalDataSizeUnit. TotalSizeInBytes
            // holds the same size unscaled.
            get; set;
        }

        /// <summary>
        /// The total disk unit
        /// </summary>
        public Unit TotalDataSizeUnit
        {
            get; set;
        }

        /// <summary>
        /// The total disk size in bytes
        /// </summary>
        public long TotalSizeInBytes
        {
            get; set;
        }

        /// <summary>
        /// The write speed instance id
        /// </summary>
        public int DiskWriteSpeedInstanceId
        {
            // The instance id and instance name both refer to the same write speed counter, and
            // the read pair follows the same pattern.
            get; set;
        }

        /// <summary>
        /// The write speed in bytes per second instance name
        /// </summary>
        public string DiskWriteSpeedInstanceName
        {
            get; set;
        }

        /// <summary>
        /// The read speed instance id
        /// </summary>
        public int DiskReadSpeedInstanceId
        {
            get; set;
        }

        /// <summary>
        /// The read speed in bytes per second instance name
        /// </summary>
        public string DiskReadSpeedInstanceName
        {
            get; set;
        }
    }
}
