using VideoOS.Reporting.Web.Plugin.Live;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Storage overview
    /// </summary>
    public class StorageOverview
    {
        /// <summary>
        /// StorageId
        /// </summary>
        public string StorageId
        {
            get; set;
        }

        /// <summary>
        /// ArchiveId
        /// </summary>
        public string ArchiveId
        {
            get; set;
        }

        /// <summary>
        /// The storage name
        /// </summary>
        public string Name
        {
            get; set;
        }

        /// <summary>
        /// The storage path
        /// </summary>
        public string Path
        {
            get; set;
        }

        /// <summary>
        /// True if the storage instance is default
        /// </summary>
        public bool IsDefault
        {
            get; set;
        }

        /// <summary>
        /// The scaled size in SizeUnit. SizeRaw holds the same size unscaled.
        /// </summary>
        public float Size
        {
            get; set;
        }

        public Unit SizeUnit
        {
            get; set;
        }
        public long SizeRaw
        {
            get; set;
        }

        /// <summary>
        /// RetainDays, RecordingRetain and MaxRetain are plain values. Nothing here checks how they
        /// relate to each other.
        /// </summary>
        public int RetainDays
        {
            get; set;
        }
        public int RecordingRetain { get; set; }
        /// <summary>
        /// The scaled value in UsedUnit.
        /// </summary>
        public float Used { get; set; }
        public Unit UsedUnit { get; set; }

        /// <summary>
        /// Maximum retain
        /// </summary>
        public int MaxRetain
        {
            get; set;
        }

        /// <summary>
        /// The counter instance for disk usage of this storage.
        /// </summary>
        public int DiskUsageInstanceId
        {
            get; set;
        }

        /// <summary>
        /// percentage
        /// </summary>
        public int UsedPercent
        {
            get; set;
        }

        /// <summary>
        /// True if storage is last for this device
        /// </summary>
        public bool IsLast
        {
            get; set;
        }
    }
}
