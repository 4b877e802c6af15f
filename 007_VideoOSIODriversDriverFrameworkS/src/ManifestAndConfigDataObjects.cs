using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VideoOS.IO.Drivers.DriverFrameworkShared
{
    /// <summary>
    /// Driver details returned in a DriverFramework Driver Configuration
    /// </summary>
    [Serializable]
    public class DriverDeviceInfo
    {
        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>
        /// The type of the device.
        /// </value>
        public int DeviceType { get; set; }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>
        /// The name of the device.
        /// </value>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>
        /// The device id.
        /// </value>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the index of the device.
        /// </summary>
        /// <value>
        /// The index of the device.
        /// </value>
        public int DeviceIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [remote playback support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [remote playback support]; otherwise, <c>false</c>.
        /// </value>
        public bool RemotePlaybackSupport { get; set; }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public IDictionary<string, string> Settings { get; set; }

        /// <summary>
        /// Gets or sets the device events.
        /// </summary>
        /// <value>
        /// The device events.
        /// </value>
        public ICollection<EventDataType> DeviceEvents { get; set; }

        /// <summary>
        /// Gets or sets the streams.
        /// </summary>
        /// <value>
        /// The streams.
        /// </value>
        public ICollection<StreamDefinition> Streams { get; set; }

        /// <summary>
        /// PTZ capabilities available for a ptz hardware device
        /// </summary>
        /// <value>
        /// The ptz support.
        /// </value>
        public PtzSupport PtzSupport { get; set; }

        /// <summary>
        /// Output capabilities available for a hardware device with outputs
        /// </summary>
        /// <value>
        /// The output support.
        /// </value>
        public OutputSupport OutputSupport { get; set; }


    }

    /// <summary>
    /// Event Details sent from the DriverFramework driver to the DriverFrameworkProxy in the SiteProcess.
    /// This allows notification of individual events or state changes, including which device that has sent and event or state change.
    /// 
    /// Generally events come in pairs - start/stop, open/closed, etc.
    /// </summary>
    [Serializable]
    public class DriverEvent
    {
        /// <summary>
        /// Gets or sets the identifier of the source of this Event.
        /// </summary>
        /// <value>
        /// The source identifier. Can be a DeviceId (if the Id corresponds to the Id as set in <see cref="DriverDeviceInfo"/>.DeviceId).
        /// </value>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets the id for the event type that occurred, taken from <see cref="EventDataType"/>.ReferenceId.
        /// </summary>
        /// <value>
        /// The event id to be used with this event.
        /// </value>
        public Guid EventId { get; set; }

        /// <summary>
        /// Additional information about the event as name/value pairs.
        /// </summary>
        public Dictionary<string,string> Metadata { get; set; }


        /// <summary>
        /// A parameterless constructor is kept so that serializers and object initializers can
        /// build an instance.
        /// </summary>
        public DriverEvent()
        {
        }

        /// <summary>
        /// This passes null for the metadata, so consumers of Metadata must handle null.
        /// </summary>
        public DriverEvent(string sourceId, Guid type)
            :this(sourceId, type, null)
        {
        }

        /// <summary>
        /// The dictionary is stored by reference, not copied. Later changes made by the caller are
        /// visible in this event until it is serialized.
        /// </summary>
        public DriverEvent(string sourceId, Guid type, Dictionary<string, string> metadata)
        {
            // A source id that matches a DeviceId ties the event to that device. Any other value
            // is passed through unchanged.
            SourceId = sourceId;
            // This should be the ReferenceId of an EventDataType reported by the driver. Other ids
            // will not match any subscription.
            EventId = type;
            // Null is allowed here and means that the event carries no extra name/value pairs.
            Metadata = metadata;
        }
    }

    /// <summary>
    /// Definition of an event type that a driver can report
    /// </summary>
    [Serializable]
    public class EventDataType
    {
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the name reference id.
        /// </summary>
        /// <value>
        /// The name reference id.
        /// </value>
        public Guid NameReferenceId { get; set; }

        /// <summary>
        /// Gets or sets the reference id.
        ///
        /// Having unique reference id for different types of events is needed for supporting the feature of registering
        /// interest in driver events that are rule triggered.
        ///
        /// Event listing must be sent from the Driver Framework process before any event specific rule can be created.
        ///
        /// Drivers reports its available event types as part of the hardware info and sends the information to the process using the
        /// GetHardwareInformation call.
        ///
        /// The driver may add metadata to an event. This information may be accessed from <see cref="DriverEvent"/>.Metadata.
        /// </summary>
        /// <value>
        /// The reference id.
        /// </value>
        public Guid ReferenceId { get; set; }

        /// <summary>
        /// Gets or sets counter reference id.
        ///
        /// Used for counter events, which can be sent from the driver as a separate event type.
        /// The driver should add support for both event and counter event.
        /// </summary>
        /// <value>
        /// The counter reference id.
        /// </value>
        public Guid CounterReferenceId { get; set; }
    }

    /// <summary>
    /// Hardware event and Hardware device and setting data and capabilities
    /// </summary>
    [Serializable]
    public class HardwareInfo
    {
        /// <summary>
        /// Gets or sets all events.
        /// </summary>
        /// <value>
        /// All events.
        /// </value>
        public ICollection<EventDataType> AllEvents { get; set; }
        
        /// <summary>
        /// Gets or sets all devices.
        /// </summary>
        /// <value>
        /// All devices.
        /// </value>
        public ICollection<DriverDeviceInfo> AllDevices { get; set; }

        /// <summary>
        /// Gets or sets all fields.
        /// </summary>
        /// <value>
        /// All fields.
        /// </value>
        public ICollection<SetupField> AllFields { get; set; }

        /// <summary>
        /// Gets or sets the hardware settings.
        /// </summary>
        /// <value>
        /// The hardware settings.
        /// </value>
        public IDictionary<string, string> HardwareSettings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [edge support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [edge support]; otherwise, <c>false</c>.
        /// </value>
        public bool EdgeSupport { get; set; }

        /// <summary>
        /// Gets or sets the maximum parallel devices.
        /// </summary>
        /// <value>
        /// The maximum parallel devices.
        /// </value>
        public int MaxParallelDevices { get; set; }
    }

    /// <summary>
    /// Metadata support definition - defining metadata that can be sent to the XProtect Recording server and be recorded and searchable in the XProtect product when a Metadata Recording Storage option is available
    /// </summary>
    [Serializable]
    public class MetadataSupport
    {
        /// <summary>
        /// Gets or sets the type of the metadata.
        /// </summary>
        /// <value>
        /// The type of the metadata.
        /// </value>
        public Guid MetadataType { get; set; }

        /// <summary>
        /// Gets or sets the expected valid time of the metadata.
        /// </summary>
        /// <value>
        /// The valid time.
        /// </value>
        public TimeSpan ValidTime { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>

        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the display name id.
        /// </summary>
        /// <value>
        /// The display name id.
        /// </value>
        public Guid DisplayNameId { get; set; }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public IDictionary<string, string> Settings { get; set; }
    }

    /// <summary>
    /// Hardware Output definition
    /// </summary>
    [Serializable]
    public class OutputSupport
    {
        /// <summary>
        /// Gets or sets a value indicating whether [trigger supported].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [trigger supported]; otherwise, <c>false</c>.
        /// </value>
        public bool TriggerSupported { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether [set state supported].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [set state supported]; otherwise, <c>false</c>.
        /// </value>
        public bool SetStateSupported { get; set; }
    }

    /// <summary>
    /// Response to ReadData for the Playback feature.
    /// Represents a collection of data frames plus timestamp information about the location before and after the returned collection - so navigate forward and backward is supported.
    /// </summary>
    [Serializable]
    public class PlaybackReadResponse
    {
        /// <summary>
        /// Gets or sets the frames read.
        /// </summary>
        /// <value>
        /// The frames.
        /// </value>
        public ICollection<PlaybackFrame> Frames { get; set; }

        /// <summary>
        /// Gets or sets the previous timestamp in UTC.
        /// </summary>
        /// <value>
        /// Previous sequence timestamp in UTC provided by the hardware.
        /// </value>
        public DateTime Previous { get; set; }

        /// <summary>
        /// Gets or sets the next timestamp in UTC.
        /// </summary>
        /// <value>
        /// Next sequence timestamp in UTC provided by the hardware.
        /// </value>
        public DateTime Next { get; set; }

        /// <summary>
        /// Gets or sets the requested sequence number.
        /// </summary>
        /// <value>
        /// The sequence number used by the driver process to synchronize multiple requests.
        /// </value>
        public int SequenceNumber { get; set; }
    }

    /// <summary>
    /// Provide current playback data and whether any motion is found in the data block.
    /// </summary>
    [Serializable]
    public class PlaybackFrame
    {
        /// <summary>
        /// Gets or sets the playback data.
        /// Contains header and data combined into a byte array that can be formatted into a Media Stream by the driver process - and deformatted by the driver framework loader process.
        /// </summary>
        /// <value>
        /// The header and data.
        /// </value>
        public byte[] HeaderAndData { get; set; }

        /// <summary>
        /// Indicates whether the frame contains motion as determined by the driver.
        /// If null, the driver does not determine motion itself and the driver process evaluates it instead.
        ///
        /// If the location data is a video i-frame, the driver should set this to true.
        /// If the information is metadata the driver can choose how to define AnyMotion as true or false.
        /// 
        /// Please note that this flag must be specified on single frames - the playback driver code does not support defining a timespan where motion is detected.
        /// </summary>
        /// <value>
        /// The anymotion flag iff the driver supports determining motion - otherwise just leave null.
        /// </value>
        public bool? AnyMotion { get; set; }
    }

    /// <summary>
    /// A sequence gives information about start and end time for either recordings or vmd sequences
    /// </summary>
    [Serializable]
    public class SequenceEntry
    {
        /// <summary>
        /// Gets or sets the start time of the sequence in UTC.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end time of the sequence in UTC.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// There is no parameterless constructor. This class relies on [Serializable] field
        /// serialization rather than on a default constructor. The start time is not checked
        /// against the end time.
        /// </summary>
        public SequenceEntry(DateTime startTime, DateTime endTime)
        {
            // Both times are documented as UTC, but the Kind of each value is stored as it is
            // given and is not converted.
            StartTime = startTime;
            EndTime = endTime;
        }

        public override string ToString()
        {
            // The invariant culture keeps the text the same on every machine locale. For example,
            // 3 Feb 2021 14:05:06.007 prints as "03/02/2021 14:05:06.007". The Kind of the value
            // is not shown.
            return StartTime.ToString("dd/MM/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + " => " +
                   EndTime.ToString("dd/MM/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Information retrieved from Plugin Driver by loader
    /// </summary>
    [Serializable]
    public class PluginDriverInformation
    {
        /// <summary>
        /// Gets or sets the name of the driver file.
        /// </summary>
        /// <value>
        /// The name of the driver file.
        /// </value>
        public string DriverFileName { get; set; }

        /// <summary>
        /// Gets or sets the driver unique id.
        /// </summary>
        /// <value>
        /// The driver unique id.
        /// </value>
        public Guid DriverId { get; set; }

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        /// <value>
        /// The name of the group.
        /// </value>
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets the name of the driver.
        /// </summary>
        /// <value>
        /// The name of the driver.
        /// </value>
        public string DriverName { get; set; }

        /// <summary>
        /// Gets or sets the supported products.
        /// </summary>
        /// <value>
        /// The supported products.
        /// </value>
        public ICollection<SupportedProductInformation> SupportedProducts { get; set; }

        /// <summary>
        /// Gets or sets the driver version.
        /// </summary>
        /// <value>
        /// The driver version.
        /// </value>
        public string DriverVersion { get; set; }

        /// <summary>
        /// Gets or sets the scheme information.
        /// </summary>
        /// <value>
        /// The scheme information.
        /// </value>
        public ICollection<SchemeInformation> SchemeInformation { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // This returns null when DriverName has not been set.
            return DriverName;
        }

        /// <summary>
        /// Defines maximum hardware per process - the default is 10.
        /// </summary>
        public int MaxHardwarePerProcess { get; set; } = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginDriverInformation"/> class.
        /// </summary>
        public PluginDriverInformation() 
        {
        }

    }
}
