// Stands in for the host SDK (VideoOS.Platform.DriverFramework*): the base classes and data types that a device
// driver plug-in builds on, as the driver process of part 073 calls them. The driver plug-in supplies the device
// work (its managers); the framework part here keeps the sessions, streams and issued events in memory.
// Devices and video are not rebuilt. Written from the callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using VideoOS.Platform.DriverFramework.Data;
using VideoOS.Platform.DriverFramework.Data.Ptz;
using VideoOS.Platform.DriverFramework.Data.Settings;
using VideoOS.Platform.DriverFramework.Definitions;
using VideoOS.Platform.DriverFramework.DeviceDiscovery;
using VideoOS.Platform.DriverFramework.Managers;

namespace VideoOS.Platform.DriverFramework
{
    public class ProductDefinition
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class DriverInfo
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string GroupName { get; set; }
        public string Version { get; set; }
        public ICollection<ProductDefinition> SupportedProducts { get; set; } = new List<ProductDefinition>();
        public int MaxHardwarePerProcess { get; set; } = 10;
        public ICollection<ISchemeDefinition> SupportedSchemes { get; set; } = new List<ISchemeDefinition>();
    }

    /// <summary>The start class of a driver plug-in: what it is, and the container of managers for one connected device.</summary>
    public abstract class DriverDefinition
    {
        public abstract DriverInfo DriverInfo { get; }

        protected abstract Container CreateContainer();

        /// <summary>Creates the device's container and connects it; the driver throws AuthenticationException or ConnectionLostException.</summary>
        public Container Connect(Uri uri, string userName, SecureString password, ICollection<HardwareSetting> hardwareSettings)
        {
            var container = CreateContainer();
            container.ConnectionManager?.Connect(uri, userName, password, hardwareSettings);
            return container;
        }
    }

    /// <summary>The managers of one connected device; a driver sets those it supports.</summary>
    public class Container
    {
        public ConnectionManager ConnectionManager { get; set; }
        public ConfigurationManager ConfigurationManager { get; set; }
        public SettingsManager SettingsManager { get; set; }
        public EventSubscriber EventSubscriber { get; set; } = new EventSubscriber();
        public IStreamManager StreamManager { get; set; }
        public PtzManager PtzManager { get; set; }
        public OutputManager OutputManager { get; set; }
        public SpeakerManager SpeakerManager { get; set; }
        public PlaybackManager PlaybackManager { get; set; }
        public CommandExecutor CommandExecutor { get; set; }
    }
}

namespace VideoOS.Platform.DriverFramework.Exceptions
{
    public class AuthenticationException : Exception { public AuthenticationException(string message) : base(message) { } }
    public class ConnectionLostException : Exception { public ConnectionLostException(string message) : base(message) { } }
}

namespace VideoOS.Platform.DriverFramework.DeviceDiscovery
{
    public interface ISchemeDefinition { }
    public class ONVIFScheme : ISchemeDefinition { public string NameRegex { get; set; } public string HardwareRegex { get; set; } }
    public class UPnPScheme : ISchemeDefinition
    {
        public string Model { get; set; }
        public string ModelRegex { get; set; }
        public string ModelNumber { get; set; }
        public string ModelNumberRegex { get; set; }
        public string Manufacturer { get; set; }
    }
    public class MDNSScheme : ISchemeDefinition { public string DataRegex { get; set; } public string ModelRegex { get; set; } }
    public class PingARPScheme : ISchemeDefinition { public int OUI { get; set; } }
}

namespace VideoOS.Platform.DriverFramework.Data
{
    public enum StreamLiveStatus { Valid, Timeout, NoNewData, Completed }
    public enum SpeakerStreamStatus { OK, Failed }
    public enum MoveCriteria { Before, After, Nearest }
    public enum NavigateCriteria { First, Last, Next, Previous, NextSequence, PreviousSequence }
    public enum SequenceType { Recording, Motion }

    public class FrameHeader
    {
        public FrameHeader(byte[] headerData) { HeaderData = headerData; }
        public byte[] HeaderData { get; }
    }

    public class LiveFrame
    {
        public StreamLiveStatus StreamLiveStatus { get; set; }
        public FrameHeader Header { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>The speaker frame header the server puts in front of the audio (its first 42 bytes).</summary>
    public class AudioHeader
    {
        public const int Size = 42;
        public AudioHeader(byte[] data)
        {
            if (data == null || data.Length < Size) throw new ArgumentException("A speaker frame starts with a " + Size + "-byte header");
            HeaderData = data.Take(Size).ToArray();
        }
        public byte[] HeaderData { get; }
    }

    public class PlaybackFrame
    {
        public FrameHeader Header { get; set; }
        public byte[] Data { get; set; }
        public bool? AnyMotion { get; set; }
    }

    public class PlaybackReadResponse
    {
        public ICollection<PlaybackFrame> Frames { get; set; } = new List<PlaybackFrame>();
        public DateTime Next { get; set; }
        public DateTime Previous { get; set; }
        public int SequenceNumber { get; set; }
    }

    public class SequenceEntry
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    public class ProductInformation
    {
        public Guid HardwareId { get; set; }
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public Guid ProductId { get; set; }
        public string MacAddress { get; set; }
        public string FirmwareVersion { get; set; }
        public string Firmware { get; set; }
        public string HardwareName { get; set; }
        public string SerialNumber { get; set; }
    }

    /// <summary>An event a device raised: its source device, its type and any data.</summary>
    public class IssuedEvent
    {
        public IssuedEvent(string sourceId, Guid eventType, Dictionary<string, string> metadata = null)
        {
            SourceId = sourceId; EventType = eventType; Metadata = metadata ?? new Dictionary<string, string>();
        }
        public string SourceId { get; }
        public Guid EventType { get; }
        public Dictionary<string, string> Metadata { get; }
    }
}

namespace VideoOS.Platform.DriverFramework.Data.Ptz
{
    public class PtzRectangleData { public double Left { get; set; } public double Top { get; set; } public double Right { get; set; } public double Bottom { get; set; } public double RefWidth { get; set; } public double RefHeight { get; set; } }
    public class PtzCenterData { public double CenterX { get; set; } public double CenterY { get; set; } public double RefWidth { get; set; } public double RefHeight { get; set; } public double Zoom { get; set; } }
    public class PtzMoveAbsoluteData { public double Pan { get; set; } public double Tilt { get; set; } public double Zoom { get; set; } public bool AllowRepeats { get; set; } public double Speed { get; set; } }
    public class PtzMoveStartData { public double Pan { get; set; } public double PanSpeed { get; set; } public double Tilt { get; set; } public double TiltSpeed { get; set; } public double Zoom { get; set; } public double ZoomSpeed { get; set; } }
    public class PtzGetAbsoluteData { public double Pan { get; set; } public double Tilt { get; set; } public double Zoom { get; set; } }
}

namespace VideoOS.Platform.DriverFramework.Data.Settings
{
    public interface ISetting { string Key { get; } string Value { get; } }

    public class HardwareSetting : ISetting
    {
        public HardwareSetting(string key, string value) { Key = key; Value = value; }
        public string Key { get; }
        public string Value { get; }
    }

    public class DeviceSetting : HardwareSetting
    {
        public DeviceSetting(string key, string deviceId, string value) : base(key, value) { DeviceId = deviceId; }
        public string DeviceId { get; }
    }

    public class StreamSetting : DeviceSetting
    {
        public StreamSetting(string key, string deviceId, Guid streamId, string value) : base(key, deviceId, value) { StreamId = streamId; }
        public Guid StreamId { get; }
    }

    public class MetadataSetting : StreamSetting
    {
        public MetadataSetting(string key, string deviceId, Guid streamId, Guid metadataType, string value) : base(key, deviceId, streamId, value) { MetadataType = metadataType; }
        public Guid MetadataType { get; }
    }
}

namespace VideoOS.Platform.DriverFramework.Definitions
{
    public enum DeviceType { Camera = 1, Microphone, Speaker, Metadata, Input, Output }

    public class EventDefinition
    {
        public string DisplayName { get; set; }
        public Guid ReferenceId { get; set; }
        public Guid NameReferenceId { get; set; }
        public Guid CounterReferenceId { get; set; }
    }

    public class MetadataTypeDefinition
    {
        public Guid MetadataType { get; set; }
        public TimeSpan ValidTime { get; set; }
        public string DisplayName { get; set; }
        public Guid DisplayNameId { get; set; }
        public IDictionary<string, string> Settings { get; set; }
    }

    public class StreamDefinition
    {
        public string DisplayName { get; set; }
        public string ReferenceId { get; set; }
        public IDictionary<string, string> Settings { get; set; }
        public ICollection<MetadataTypeDefinition> MetadataTypes { get; set; }
        public bool RemotePlaybackSupport { get; set; }
    }

    public abstract class DeviceDefinitionBase
    {
        public string DeviceId { get; set; }
        public string DisplayName { get; set; }
        public int DeviceIndex { get; set; }
        public abstract DeviceType DeviceType { get; }
        public IDictionary<string, string> Settings { get; set; }
        public ICollection<EventDefinition> DeviceEvents { get; set; }
    }

    public abstract class StreamDeviceDefinition : DeviceDefinitionBase
    {
        public ICollection<StreamDefinition> Streams { get; set; }
    }

    public class CameraDeviceDefinition : StreamDeviceDefinition
    {
        public override DeviceType DeviceType => DeviceType.Camera;
        public PtzSupport PtzSupport { get; set; }
    }

    public class OutputDeviceDefinition : DeviceDefinitionBase
    {
        public override DeviceType DeviceType => DeviceType.Output;
        public bool SupportSetState { get; set; }
        public bool SupportTrigger { get; set; }
    }

    public class PtzMoveSupport
    {
        public bool AbsoluteSupport { get; set; }
        public bool AutomaticSupport { get; set; }
        public bool RelativeSupport { get; set; }
        public bool SpeedSupport { get; set; }
        public bool StartSupport { get; set; }
        public bool StopSupport { get; set; }
    }

    public class PresetSupport
    {
        public bool AbsoluteSpeedSupport { get; set; }
        public bool LoadFromDeviceSupport { get; set; }
        public bool QueryAbsolutePositionSupport { get; set; }
        public bool SetPresetSupport { get; set; }
        public bool SpeedSupport { get; set; }
    }

    public class PtzSupport
    {
        public bool CenterSupport { get; set; }
        public bool DiagonalSupport { get; set; }
        public bool HomeSupport { get; set; }
        public bool RectangleSupport { get; set; }
        public PtzMoveSupport PanSupport { get; set; } = new PtzMoveSupport();
        public PtzMoveSupport TiltSupport { get; set; } = new PtzMoveSupport();
        public PtzMoveSupport ZoomSupport { get; set; } = new PtzMoveSupport();
        public PresetSupport PresetSupport { get; set; } = new PresetSupport();
    }

    /// <summary>A hardware setting the driver offers, as a field of the setup page.</summary>
    public interface ISetupField
    {
        string Key { get; }
        string DisplayName { get; }
        Guid DisplayNameReferenceId { get; }
        Guid ReferenceId { get; }
        bool IsReadOnly { get; }
        bool IsVisible { get; }
    }

    public abstract class SetupField<T> : ISetupField
    {
        public string Key { get; set; }
        public string DisplayName { get; set; }
        public Guid DisplayNameReferenceId { get; set; }
        public Guid ReferenceId { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsVisible { get; set; } = true;
        public T DefaultValue { get; set; }
    }

    public class StringSetupField : SetupField<string> { }
    public class BoolSetupField : SetupField<bool> { }
    public class NumberSetupField : SetupField<long> { public long MinValue { get; set; } public long MaxValue { get; set; } public long Resolution { get; set; } = 1; }
    public class DoubleSetupField : SetupField<double> { public double MinValue { get; set; } public double MaxValue { get; set; } public double Resolution { get; set; } }

    public class EnumFieldOption
    {
        public string Key { get; set; }
        public string DisplayName { get; set; }
        public Guid DisplayNameReferenceId { get; set; }
        public Guid ReferenceId { get; set; }
    }

    public class EnumSetupField : SetupField<string> { public ICollection<EnumFieldOption> EnumList { get; set; } = new List<EnumFieldOption>(); }

    /// <summary>What a device offers: its devices, events and setup fields.</summary>
    public class HardwareDefinition
    {
        public ICollection<DeviceDefinitionBase> Devices { get; set; } = new List<DeviceDefinitionBase>();
        public ICollection<EventDefinition> Events { get; set; } = new List<EventDefinition>();
        public ICollection<ISetupField> Fields { get; set; } = new List<ISetupField>();
        public IDictionary<string, string> HardwareSettings { get; set; } = new Dictionary<string, string>();
    }
}

namespace VideoOS.Platform.DriverFramework.Managers
{
    public abstract class ConnectionManager
    {
        public abstract void Connect(Uri uri, string userName, SecureString password, ICollection<HardwareSetting> hardwareSettings);
        public abstract void Close();
        public abstract bool IsConnected { get; }
    }

    public abstract class ConfigurationManager
    {
        public abstract ProductInformation FetchProductInformationCorporate();
        public abstract HardwareDefinition FetchHardwareDefinition();
    }

    public abstract class SettingsManager
    {
        public abstract void UpdateSettings(ICollection<ISetting> settings);
    }

    /// <summary>Keeps the event types the server subscribed to, and the subscribed events the driver raised until they are fetched.</summary>
    public class EventSubscriber
    {
        private readonly object _lock = new object();
        private readonly List<IssuedEvent> _issued = new List<IssuedEvent>();
        private HashSet<Guid> _subscriptions = new HashSet<Guid>();

        public void StoreSubscriptions(HashSet<Guid> eventTypes) { lock (_lock) _subscriptions = new HashSet<Guid>(eventTypes); }

        /// <summary>Called by the driver when its device raises an event; events nobody subscribed to are dropped.</summary>
        public void AddEvent(IssuedEvent issuedEvent)
        {
            lock (_lock)
            {
                if (!_subscriptions.Contains(issuedEvent.EventType)) return;
                _issued.Add(issuedEvent);
                Monitor.PulseAll(_lock);
            }
        }

        public void WaitForEvents(TimeSpan timeout)
        {
            lock (_lock) if (_issued.Count == 0) Monitor.Wait(_lock, timeout);
        }

        public ICollection<IssuedEvent> PopIssuedEvents()
        {
            lock (_lock) { var events = _issued.ToList(); _issued.Clear(); return events; }
        }
    }

    public interface IStreamManager { }

    /// <summary>One live stream of a device, created by the driver.</summary>
    public abstract class BaseStreamSession : IDisposable
    {
        public abstract LiveFrame GetLiveFrame(TimeSpan timeout);
        public virtual void Dispose() { }
    }

    /// <summary>Keeps the live stream sessions by id; the driver creates each session.</summary>
    public abstract class StreamManager : IStreamManager
    {
        private readonly Dictionary<Guid, BaseStreamSession> _sessions = new Dictionary<Guid, BaseStreamSession>();

        protected abstract BaseStreamSession CreateSession(string deviceId, Guid streamId);

        public Guid CreateStream(string deviceId, Guid streamId)
        {
            var session = CreateSession(deviceId, streamId);
            var id = Guid.NewGuid();
            lock (_sessions) _sessions[id] = session;
            return id;
        }

        public LiveFrame GetLiveFrame(Guid streamSessionId, TimeSpan timeout)
        {
            BaseStreamSession session;
            lock (_sessions)
                if (!_sessions.TryGetValue(streamSessionId, out session)) throw new ArgumentException("Unknown stream " + streamSessionId);
            return session.GetLiveFrame(timeout);
        }

        public void DestroyStream(Guid streamSessionId)
        {
            BaseStreamSession session;
            lock (_sessions)
            {
                if (!_sessions.TryGetValue(streamSessionId, out session)) return;
                _sessions.Remove(streamSessionId);
            }
            session.Dispose();
        }
    }

    public abstract class PtzManager
    {
        public abstract ICollection<string> GetPresets(string deviceId);
        public abstract void AddPreset(string deviceId, string name);
        public abstract void UpdatePreset(string deviceId, string name);
        public abstract void DeletePreset(string deviceId, string name);
        public abstract void ActivatePreset(string deviceId, string name);
        public abstract void CenterAndZoomToRectangle(string deviceId, PtzRectangleData data);
        public abstract void CenterOnPositionInView(string deviceId, PtzCenterData data);
        public abstract PtzGetAbsoluteData GetAbsolutePosition(string deviceId);
        public abstract void MoveRelative(string deviceId, string direction);
        public abstract void MoveAbsolute(string deviceId, PtzMoveAbsoluteData data);
        public abstract void MoveStart(string deviceId, PtzMoveStartData data);
        public abstract void MoveStop(string deviceId);
        public abstract void LensCommand(string deviceId, string command);
        public abstract void MoveHome(string deviceId);
        public abstract void SetAux(string deviceId, int auxNumber, bool enable);
    }

    public abstract class OutputManager
    {
        public abstract bool? IsActivated(string deviceId);
        public abstract void ActivateOutput(string deviceId);
        public abstract void DeactivateOutput(string deviceId);
        public abstract void TriggerOutput(string deviceId, int durationInMs);
    }

    public abstract class CommandExecutor
    {
        public abstract string ExecuteCommand(string deviceId, string command, string parameters);
    }

    public abstract class SpeakerManager
    {
        public abstract Guid CreateSpeakerStream(string deviceId);
        public abstract SpeakerStreamStatus SendFrame(Guid streamInstance, AudioHeader header, byte[] data);
        public abstract void Destroy(Guid streamInstance);
    }

    public abstract class PlaybackManager
    {
        public virtual int MaxParallelDevices => 1;
        public abstract Guid Create(string deviceId);
        public abstract bool MoveTo(Guid playbackId, DateTime dateTime, MoveCriteria moveCriteria);
        public abstract bool Navigate(Guid playbackId, NavigateCriteria navigateCriteria);
        public abstract PlaybackReadResponse ReadData(Guid playbackId);
        public abstract ICollection<SequenceEntry> GetSequences(Guid playbackId, SequenceType sequenceType, DateTime dateTime,
            TimeSpan maxTimeBefore, int maxCountBefore, TimeSpan maxTimeAfter, int maxCountAfter);
        public abstract void Destroy(Guid playbackId);
    }
}
