// The second half of the wsdl.exe output of RecorderStatusService2.cs (data types, delegates and
// event arguments of the asynchronous calls), missing from the part; written from its callers (part 109).
namespace VideoOS.RecorderWebservice.Shared.Status2 {
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <remarks/>
    [XmlInclude(typeof(Status))]
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public abstract partial class StatusBase {
    }

    /// <remarks/>
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public partial class Status : StatusBase {
        /// <remarks/>
        public CameraDeviceStatus[] CameraDeviceStatusArray { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public partial class CameraDeviceStatus {
        public System.Guid DeviceId { get; set; }
        public bool Enabled { get; set; }
        public bool Started { get; set; }
        public bool Motion { get; set; }
        public bool Recording { get; set; }
        public bool Error { get; set; }
        public bool DbMoveInProgress { get; set; }
        public bool DbRepairInProgress { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public partial class AttachAndConnectionState {
        public string AttachState { get; set; }
        public string ConnectionState { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public partial class StorageStatus {
        public System.Guid StorageId { get; set; }
        public bool Available { get; set; }
    }

    /// <remarks/>
    [XmlInclude(typeof(VideoDeviceStatistics))]
    [XmlInclude(typeof(AudioDeviceStatistics))]
    [XmlInclude(typeof(MetadataDeviceStatistics))]
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public abstract partial class DeviceStatisticsBase {
        public System.Guid DeviceId { get; set; }
        public long UsedSpaceInBytes { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public partial class VideoDeviceStatistics : DeviceStatisticsBase {
        public VideoStreamStatistics[] VideoStreamStatisticsArray { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public partial class AudioDeviceStatistics : DeviceStatisticsBase {
    }

    /// <remarks/>
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public partial class MetadataDeviceStatistics : DeviceStatisticsBase {
    }

    /// <remarks/>
    [XmlInclude(typeof(VideoStreamStatistics))]
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public abstract partial class MediaStreamStatisticsBase {
        public ulong BPS { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    public partial class VideoStreamStatistics : MediaStreamStatisticsBase {
        public double FPS { get; set; }
        public string VideoFormat { get; set; }
        public bool LiveStreamDefault { get; set; }
        public bool RecordingStream { get; set; }
    }

    /// <remarks/>
    public delegate void GetVersionCompletedEventHandler(object sender, GetVersionCompletedEventArgs e);

    /// <remarks/>
    public partial class GetVersionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void StartStatusSessionCompletedEventHandler(object sender, StartStatusSessionCompletedEventArgs e);

    /// <remarks/>
    public partial class StartStatusSessionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal StartStatusSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public System.Guid Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Guid)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void StopStatusSessionCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    /// <remarks/>
    public delegate void SubscribeEventStatusCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    /// <remarks/>
    public delegate void SubscribeDeviceStatusCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    /// <remarks/>
    public delegate void SubscribeHardwareStatusCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    /// <remarks/>
    public delegate void SubscribeConfigurationStatusCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    /// <remarks/>
    public delegate void GetStatusCompletedEventHandler(object sender, GetStatusCompletedEventArgs e);

    /// <remarks/>
    public partial class GetStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public Status Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Status)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void GetCurrentDeviceStatusCompletedEventHandler(object sender, GetCurrentDeviceStatusCompletedEventArgs e);

    /// <remarks/>
    public partial class GetCurrentDeviceStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetCurrentDeviceStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public Status Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Status)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void GetCurrentHardwareStatusCompletedEventHandler(object sender, GetCurrentHardwareStatusCompletedEventArgs e);

    /// <remarks/>
    public partial class GetCurrentHardwareStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetCurrentHardwareStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public Status Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Status)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void GetRecorderStatusCompletedEventHandler(object sender, GetRecorderStatusCompletedEventArgs e);

    /// <remarks/>
    public partial class GetRecorderStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetRecorderStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public AttachAndConnectionState Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AttachAndConnectionState)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void GetRecordingStorageStatusCompletedEventHandler(object sender, GetRecordingStorageStatusCompletedEventArgs e);

    /// <remarks/>
    public partial class GetRecordingStorageStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetRecordingStorageStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public StorageStatus[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((StorageStatus[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void GetArchiveStorageStatusCompletedEventHandler(object sender, GetArchiveStorageStatusCompletedEventArgs e);

    /// <remarks/>
    public partial class GetArchiveStorageStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetArchiveStorageStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public StorageStatus[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((StorageStatus[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void GetVideoDeviceStatisticsCompletedEventHandler(object sender, GetVideoDeviceStatisticsCompletedEventArgs e);

    /// <remarks/>
    public partial class GetVideoDeviceStatisticsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetVideoDeviceStatisticsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public VideoDeviceStatistics[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((VideoDeviceStatistics[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void GetAudioDeviceStatisticsCompletedEventHandler(object sender, GetAudioDeviceStatisticsCompletedEventArgs e);

    /// <remarks/>
    public partial class GetAudioDeviceStatisticsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetAudioDeviceStatisticsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public AudioDeviceStatistics[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AudioDeviceStatistics[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void GetMetadataDeviceStatisticsCompletedEventHandler(object sender, GetMetadataDeviceStatisticsCompletedEventArgs e);

    /// <remarks/>
    public partial class GetMetadataDeviceStatisticsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetMetadataDeviceStatisticsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public MetadataDeviceStatistics[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MetadataDeviceStatistics[])(this.results[0]));
            }
        }
    }
}
