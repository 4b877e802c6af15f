// The recording server's performance counter categories (the recorder service publishes them; its installer creates
// and removes them). Each names its category and lists its counters; PerformanceCounterCategoryBase installs them.
using System.Diagnostics;
using System.Linq;
using VideoOS.Utilities.Diagnostics;

namespace VideoOS.Common.Integration.Diagnostics
{
    /// <summary>A recording server category: "VideoOS Recording Server &lt;area&gt;" with its counters.</summary>
    public abstract class RecorderPerformanceCategory : PerformanceCounterCategoryBase
    {
        private readonly string _area;
        private readonly (string Name, PerformanceCounterType Type)[] _counters;

        /// <summary>
        /// Counter names must be unique within a category. Each name is also used as the counter's
        /// help text.
        /// </summary>
        protected RecorderPerformanceCategory(string area, params (string Name, PerformanceCounterType Type)[] counters)
        {
            _area = area;
            _counters = counters;
        }

        /// <summary>
        /// The area completes the registered category name, for example "Web Server" becomes
        /// "VideoOS Recording Server Web Server". Renaming an area renames the category, so
        /// counters installed under the old name are no longer found.
        /// </summary>
        public override string CategoryName => "VideoOS Recording Server " + _area;

        protected override CounterCreationDataCollection CreateCounters()
        {
            return new CounterCreationDataCollection(_counters.Select(c => new CounterCreationData(c.Name, c.Name, c.Type)).ToArray());
        }

        /// <summary>
        /// Items is a 64-bit instantaneous count. PerSecond is computed from the change of a raw
        /// count between two samples: a count going from 1000 to 1500 in 5 seconds reads 100/sec,
        /// so publishers increment it rather than set a rate. Neither type needs a base counter.
        /// </summary>
        protected const PerformanceCounterType Items = PerformanceCounterType.NumberOfItems64;
        protected const PerformanceCounterType PerSecond = PerformanceCounterType.RateOfCountsPerSecond64;
    }

    public class WebServerPerformance : RecorderPerformanceCategory
    {
        public WebServerPerformance() : base("Web Server", ("Requests/sec", PerSecond), ("Open connections", Items)) { }
    }

    public class DriverPerformance : RecorderPerformanceCategory
    {
        public DriverPerformance() : base("Driver", ("Connected devices", Items), ("Frames received/sec", PerSecond)) { }
    }

    public class RecorderDatabasePerformance : RecorderPerformanceCategory
    {
        public RecorderDatabasePerformance() : base("Database", ("Writes/sec", PerSecond), ("Reads/sec", PerSecond)) { }
    }

    public class RecorderDevicePerformance : RecorderPerformanceCategory
    {
        public RecorderDevicePerformance() : base("Device", ("Frames/sec", PerSecond), ("Bytes/sec", PerSecond)) { }
    }

    public class PipelinePerformance : RecorderPerformanceCategory
    {
        public PipelinePerformance() : base("Pipeline", ("Queued frames", Items), ("Frames/sec", PerSecond)) { }
    }

    public class MulticastPerformance : RecorderPerformanceCategory
    {
        public MulticastPerformance() : base("Multicast", ("Active streams", Items), ("Bytes sent/sec", PerSecond)) { }
    }

    public class ImageServerPerformance : RecorderPerformanceCategory
    {
        public ImageServerPerformance() : base("Image Server", ("Connected clients", Items), ("Requests/sec", PerSecond)) { }
    }

    public class DeviceStoragePerformance : RecorderPerformanceCategory
    {
        public DeviceStoragePerformance() : base("Device Storage", ("Bytes written/sec", PerSecond), ("Used space (MB)", Items)) { }
    }

    public class RecorderDatabaseDiskPerformance : RecorderPerformanceCategory
    {
        public RecorderDatabaseDiskPerformance() : base("Database Disk", ("Bytes written/sec", PerSecond), ("Bytes read/sec", PerSecond)) { }
    }

    public class StoragePerformance : RecorderPerformanceCategory
    {
        public StoragePerformance() : base("Storage", ("Used space (MB)", Items), ("Free space (MB)", Items)) { }
    }

    public class ArchiveStoragePerformance : RecorderPerformanceCategory
    {
        public ArchiveStoragePerformance() : base("Archive Storage", ("Archived bytes/sec", PerSecond), ("Used space (MB)", Items)) { }
    }

    public class DatabaseStoragePerformance : RecorderPerformanceCategory
    {
        public DatabaseStoragePerformance() : base("Database Storage", ("Used space (MB)", Items), ("Free space (MB)", Items)) { }
    }

    public class FailoverStatePerformance : RecorderPerformanceCategory
    {
        public FailoverStatePerformance() : base("Failover State", ("Monitored recording servers", Items), ("Recording servers taken over", Items)) { }
    }
}
