using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using VideoOS.Common.Integration.Definition;
using VideoOS.Common.Integration.DeviceDiscovery;
using VideoOS.Common.Integration.DiscoveryDefinition;
using VideoOS.Common.Integration.Drivers;
using VideoOS.Platform.Primitives;

namespace VideoOS.Common.Integration.Drivers
{
    public enum StreamState
    {
        Idle,
        Started,
        Error
    }

    /// <summary>A camera device of a driver.</summary>
    public interface ICameraDevice
    {
        void CustomCommand(string command);
    }

    /// <summary>A metadata device of a driver.</summary>
    public interface IMetadata
    {
    }

    /// <summary>A stream that plays back what the device itself recorded.</summary>
    public interface IEdgeMediaStream
    {
    }
}

namespace VideoOS.Common.Integration.DiscoveryDefinition
{
    /// <summary>What the recorder passes on to a detection (name/value).</summary>
    public class DiscoveryInputParameters : Dictionary<string, string>
    {
    }

    /// <summary>What a detection found beyond the standard result (name/value).</summary>
    public class DiscoveryOutputParameters : Dictionary<string, string>
    {
        public static DiscoveryOutputParameters Empty => new DiscoveryOutputParameters();
    }
}

namespace VideoOS.Common.Integration.DeviceDiscovery
{
    public enum DetectionResult
    {
        Success,
        InvalidLogin,
        NetworkError
    }
}

namespace VideoOS.Common.Integration
{
    /// <summary>A device the recorder already knows for a hardware: its id and its hwid in the definition.</summary>
    public interface IDeviceSetupInfo
    {
        Guid DeviceId { get; }

        string Hwid { get; }

        string SettingsXml { get; }
    }

    public class AutoDetectResult
    {
        public AutoDetectResult(DetectionResult result, string userName, string password, DiscoveryOutputParameters outputParameters, int driverNumber, string macAddress, string productId)
        {
            Result = result;
            UserName = userName;
            Password = password;
            OutputParameters = outputParameters;
            DriverNumber = driverNumber;
            MacAddress = macAddress;
            ProductId = productId;
        }

        public DetectionResult Result { get; }
        public string UserName { get; }
        public string Password { get; }
        public DiscoveryOutputParameters OutputParameters { get; }
        public int DriverNumber { get; }
        public string MacAddress { get; }
        public string ProductId { get; }
    }

    /// <summary>Detects whether a driver's hardware answers at an address with the given credentials.</summary>
    public abstract class DriverAutoDetectBase
    {
        public AutoDetectResult Detect(Uri uri, string userName, string password, string tag, DiscoveryInputParameters inputParameters)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            return DetectInternal(uri, userName, password, tag, inputParameters ?? new DiscoveryInputParameters());
        }

        protected abstract AutoDetectResult DetectInternal(Uri uri, string userName, string password, string tag, DiscoveryInputParameters inputParameters);
    }

    /// <summary>
    /// A hardware driver of the recorder. The recorder sets it up (or loads it with what it stored), starts it,
    /// hands on settings changes and stops it. Starting creates the devices of the definition, each by the class
    /// its definition names in the driver's assembly.
    /// </summary>
    public abstract class HardwareDriverBase
    {
        private readonly List<MediaDeviceBase> _devices = new List<MediaDeviceBase>();
        private IEnumerable<IDeviceSetupInfo> _deviceSetupInfos = new IDeviceSetupInfo[0];

        public Guid HardwareId { get; private set; }
        public Uri Uri { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string DriverProxyName { get; private set; }
        public string CustomDriverData { get; private set; }
        public string ProductId { get; private set; }
        public MainDefinition Definition { get; private set; }
        public string DefinitionAsXml => Definition?.SaveAsXml();
        public DriverSettings Settings { get; private set; } = new DriverSettings();
        public IList<MediaDeviceBase> Devices => _devices.AsReadOnly();

        public abstract int DriverNumber { get; }
        public abstract string HardwareInformation { get; }
        public abstract string GetHardwareDefinitionXml();
        public abstract bool ApplyAllHardwareAndDeviceSettings(string settingsXml);
        public abstract void EnableSettingsUpdates();
        public abstract void DisableSettingsUpdates();
        public abstract bool SetXmlCache(string key, string propertiesXml, string definitionXml);

        public virtual void SetupNewDriver(string activationDefinitionXml, Uri uri, string userName, string password, string driverProxyName, string customDriverData, string initialDriverSettings)
        {
            SetConnection(uri, userName, password, driverProxyName, customDriverData);
            HardwareId = Guid.NewGuid();
            Settings = DriverSettings.Parse(initialDriverSettings);
        }

        protected void InitializeNewDriver(string definitionXml, string productId, Uri uri, string userName, string password, string driverProxyName, string customDriverData)
        {
            SetConnection(uri, userName, password, driverProxyName, customDriverData);
            Definition = MainDefinition.LoadXml(definitionXml);
            ProductId = productId;
        }

        public virtual void Load(Guid hardwareId, Uri uri, string userName, string password, string driverProxyName, string customDriverData, string productId,
            string definitionXml, string hardwareSettingsXml, string eventSettingsXml, IEnumerable<IDeviceSetupInfo> deviceSetupInfoCollection)
        {
            SetConnection(uri, userName, password, driverProxyName, customDriverData);
            HardwareId = hardwareId;
            ProductId = productId;
            Definition = MainDefinition.LoadXml(definitionXml);
            Settings = DriverSettings.Parse(hardwareSettingsXml);
            _deviceSetupInfos = deviceSetupInfoCollection ?? new IDeviceSetupInfo[0];
        }

        private void SetConnection(Uri uri, string userName, string password, string driverProxyName, string customDriverData)
        {
            Uri = uri ?? throw new ArgumentNullException(nameof(uri));
            UserName = userName ?? string.Empty;
            Password = password ?? string.Empty;
            DriverProxyName = driverProxyName;
            CustomDriverData = customDriverData;
        }

        /// <summary>Hands the current settings to the driver and creates the devices of the definition.</summary>
        public virtual void Start()
        {
            if (Definition == null) throw new InvalidOperationException("The driver is neither set up nor loaded");
            OnSettingsChanged(Settings.All().Where(s => s.Section == "hardware").ToArray());
            var assembly = GetType().Assembly;
            foreach (var device in Definition.HardwareDefinition.Devices)
            {
                var setupInfo = _deviceSetupInfos.FirstOrDefault(i => i.Hwid == device.Hwid);
                var type = assembly.GetType(device.Base.@class, true);
                var created = (MediaDeviceBase)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new object[] { setupInfo?.DeviceId ?? Guid.NewGuid(), this, device, setupInfo?.SettingsXml, device.Hwid }, CultureInfo.InvariantCulture);
                created.CreateStreams();
                created.ApplySettings(Settings.All().Where(s => s.Section == device.Hwid).ToArray());
                _devices.Add(created);
            }
        }

        /// <summary>Stops the feeds of all devices and lets the devices go.</summary>
        public virtual void Stop()
        {
            foreach (var stream in _devices.SelectMany(d => d.Streams))
                stream.StopFeed();
            _devices.Clear();
        }

        /// <summary>Takes new settings (the recorder's settings XML) and tells the hardware and its devices what changed.</summary>
        public void UpdateSettings(string settingsXml)
        {
            var changes = Settings.Update(settingsXml);
            OnSettingsChanged(changes.Where(c => c.Section == "hardware").ToArray());
            foreach (var device in _devices)
                device.ApplySettings(changes.Where(c => c.Section == device.Hwid).ToArray());
        }

        protected virtual void OnSettingsChanged(SettingChangedEventData[] events)
        {
        }

        protected void LogError(string text)
        {
            Console.Error.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:o} {1} ERROR {2}", DateTime.UtcNow, GetType().Name, text));
        }
    }

    /// <summary>A device of a hardware driver with its streams, each created by the class its definition names.</summary>
    public abstract class MediaDeviceBase
    {
        private readonly List<MediaStreamBase> _streams = new List<MediaStreamBase>();

        protected MediaDeviceBase(Guid deviceId, HardwareDriverBase parent, DeviceDefinition deviceDefinition, string settingsXml, string tag)
        {
            DeviceId = deviceId;
            Parent = parent;
            Definition = deviceDefinition;
            Tag = tag;
            if (!string.IsNullOrEmpty(settingsXml)) parent.Settings.Update(settingsXml);
        }

        /// <summary>Creates the streams of the definition, once the device is fully constructed (the streams read their device's fields).</summary>
        internal void CreateStreams()
        {
            foreach (var stream in Definition.Streams)
            {
                var type = GetType().Assembly.GetType(stream.ClassName, true);
                _streams.Add((MediaStreamBase)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new object[] { this, stream, Definition.Base.name, stream.Name }, CultureInfo.InvariantCulture));
            }
        }

        public Guid DeviceId { get; }
        public HardwareDriverBase Parent { get; }
        public string Tag { get; }
        public string Hwid => Definition.Hwid;
        public int Index => Definition.Index;
        public IList<MediaStreamBase> Streams => _streams.AsReadOnly();
        protected DeviceDefinition Definition { get; }
        protected DriverSettings Settings => Parent.Settings;

        public abstract string DeviceType { get; }
        public abstract StreamState GetCombinedStreamState();
        public abstract bool EdgeStorageSupported();
        public abstract IEdgeMediaStream CreateEdgeStream(int deviceIndex, int streamIndex);
        public abstract string CustomCommandWithResponse(string command, string parameter);

        internal void ApplySettings(SettingChangedEventData[] events)
        {
            if (events.Length > 0) OnSettingsChanged(events);
        }

        protected virtual void OnSettingsChanged(SettingChangedEventData[] events)
        {
        }
    }

    /// <summary>
    /// A stream of a device. The recorder's frame thread calls GetNextFrame in a loop while the feed runs, and
    /// ReleaseFrameThread to get a waiting call back.
    /// </summary>
    public abstract class MediaStreamBase
    {
        protected MediaStreamBase(MediaDeviceBase parent, StreamHwid streamHwid, string deviceName, string streamName)
        {
            Device = parent;
            StreamHwid = streamHwid;
            DeviceName = deviceName;
            StreamName = streamName;
        }

        public MediaDeviceBase Device { get; }
        public StreamHwid StreamHwid { get; }
        public string DeviceName { get; }
        public string StreamName { get; }
        public StreamState State { get; private set; } = StreamState.Idle;
        public Exception LastError { get; private set; }
        public bool IsFeeding { get; private set; }

        /// <summary>How long a frame call waits for data before it returns none.</summary>
        protected TimeSpan DefaultNoDataTimeout { get; } = TimeSpan.FromSeconds(5);

        public abstract double SettingsFps { get; }
        public abstract double KeyframeInterval { get; }

        public virtual void StartFeed()
        {
            IsFeeding = true;
        }

        public virtual void StopFeed()
        {
            IsFeeding = false;
            ReleaseFrameThread();
        }

        public ReadOnlySharedBuffer GetNextFrame() => GetNextFrameInternal();

        protected abstract ReadOnlySharedBuffer GetNextFrameInternal();

        public abstract void ReleaseFrameThread();

        public abstract void FlushStream(bool waitForData);

        protected void SetState(StreamState state, Exception error = null)
        {
            State = state;
            LastError = error;
        }

        /// <summary>The "FPS" setting of the stream's section, else of the device's, else the definition's default; 5 when none.</summary>
        protected double GetSettingsFps(DeviceDefinition deviceDefinition, DriverSettings settings) => GetNumber(deviceDefinition, settings, "FPS", 5);

        /// <summary>The "KeyframeInterval" setting, found like the frame rate; 1 when none.</summary>
        protected double GetKeyframeInterval(DeviceDefinition deviceDefinition, DriverSettings settings) => GetNumber(deviceDefinition, settings, "KeyframeInterval", 1);

        private double GetNumber(DeviceDefinition deviceDefinition, DriverSettings settings, string name, double fallback)
        {
            var text = settings.GetValue(StreamHwid.Hwid, name) ?? settings.GetValue(deviceDefinition.Hwid, name);
            if (text == null) Device.Parent.Definition.DefaultSettings(StreamHwid.Hwid).TryGetValue(name, out text);
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) && value > 0 ? value : fallback;
        }
    }
}
