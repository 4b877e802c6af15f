/*
 * Serves the driver host process's side of an inter-process contract for one loaded driver. Most
 * public methods take a session id issued by Connect, look up its SessionContext in a static
 * SessionManager, and pass the call to one of the driver's managers on the session container:
 * configuration, events, settings, streams, PTZ, outputs, speaker, playback or commands. Arguments
 * are copied from contract types into plugin types, and results are copied back, because the two
 * sides use different types. Live frames go through a static memory-mapped writer keyed by stream
 * session id instead of in the reply. Failures are written to DriverContext.Log and rethrown as
 * DriverProxyException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Timers;
using VideoOS.IO.Drivers.DriverFrameworkProcess.Utility;
using VideoOS.IO.Drivers.DriverFrameworkShared;
using VideoOS.Platform.DriverFramework;
using VideoOS.Platform.DriverFramework.Data;
using VideoOS.Platform.DriverFramework.Data.Ptz;
using VideoOS.Platform.DriverFramework.Data.Settings;
using VideoOS.Platform.DriverFramework.DeviceDiscovery;
using VideoOS.Platform.DriverFramework.Definitions;
using VideoOS.Platform.DriverFramework.Exceptions;
using VideoOS.Platform.DriverFramework.Managers;
using DriverEvent = VideoOS.IO.Drivers.DriverFrameworkShared.DriverEvent;
using HardwareSetting = VideoOS.Platform.DriverFramework.Data.Settings.HardwareSetting;
using DeviceSetting = VideoOS.Platform.DriverFramework.Data.Settings.DeviceSetting;
using StreamSetting = VideoOS.Platform.DriverFramework.Data.Settings.StreamSetting;
using MetadataSetting = VideoOS.Platform.DriverFramework.Data.Settings.MetadataSetting;
using MoveCriteria = VideoOS.IO.Drivers.DriverFrameworkShared.MoveCriteria;
using NavigateCriteria = VideoOS.IO.Drivers.DriverFrameworkShared.NavigateCriteria;
using PlaybackFrame = VideoOS.IO.Drivers.DriverFrameworkShared.PlaybackFrame;
using PlaybackReadResponse = VideoOS.IO.Drivers.DriverFrameworkShared.PlaybackReadResponse;
using ProductInformation = VideoOS.IO.Drivers.DriverFrameworkShared.ProductInformation;
using PtzCenterData = VideoOS.Platform.DriverFramework.Data.Ptz.PtzCenterData;
using PtzGetAbsoluteData = VideoOS.IO.Drivers.DriverFrameworkShared.PtzGetAbsoluteData;
using PtzMoveAbsoluteData = VideoOS.Platform.DriverFramework.Data.Ptz.PtzMoveAbsoluteData;
using PtzMoveStartData = VideoOS.Platform.DriverFramework.Data.Ptz.PtzMoveStartData;
using PtzRectangleData = VideoOS.Platform.DriverFramework.Data.Ptz.PtzRectangleData;
using PtzSupport = VideoOS.Platform.DriverFramework.Definitions.PtzSupport;
using SequenceEntry = VideoOS.IO.Drivers.DriverFrameworkShared.SequenceEntry;
using SetupField = VideoOS.IO.Drivers.DriverFrameworkShared.SetupField;
using SequenceType = VideoOS.IO.Drivers.DriverFrameworkShared.SequenceType;
using StreamDefinition = VideoOS.IO.Drivers.DriverFrameworkShared.StreamDefinition;
using StreamLiveStatus = VideoOS.IO.Drivers.DriverFrameworkShared.StreamLiveStatus;
using System.Globalization;
using System.Security;

namespace VideoOS.IO.Drivers.DriverFrameworkProcess;

/// <summary> 
/// The DriverFramework.Plugin side of the process boundary.
/// 
/// Lifecycle:
/// 
/// The process bootstrapper implements the DriverFramework.Plugin.IDriverContext interface
/// and instantiates an instance of this interface and set DriverContext to this.
/// Finally the DriverProcessServiceImplementation class is registered at the
/// interprocess interface: DriverFrameworkService.
/// 
/// Calls from VideoOS.IO.Drivers.DriverFrameworkSystem.DriverProcessProxy
///  * Connect
///  * Disconnect
///  * GetPluginDriverInformation
///  * GetProductInformation
///  * GetHardwareInformation
///  * FetchDriverEvents
///  * StoreEventSubscription
///  * GetPresets
///  * AddPreset
///  * UpdatePreset
///  * DeletePreset
///  * ActivatePreset
///  * CenterAndZoomToRectangle
///  * CenterOnPositionInView
///  * GetAbsolutePosition
///  * Move
///  * MoveAbsolute
///  * MoveRelative
///  * MoveStart
///  * MoveStop
///  * MoveHome
///  * LensCommand
///  * SetAux
///  * GetOutputState
///  * SetOutputActivated
///  * TriggerOutput
/// 
/// Called from DriverFramework.Plugin code.
/// Driver developers should never use any of the methods in this class directly.
/// Sample driver call chain:
/// System -> DriverProcessService -> DriverProcessServiceImplementation -> driver
/// </summary>
[ServiceBehavior(IncludeExceptionDetailInFaults = true)]
public class DriverProcessServiceImplementation : IDriverFrameworkProcess
{
    /// <summary>
    /// Handlers for the Driver process to handle the incoming calls from the Driver proxy running in the calling process
    /// </summary>
    public static IDriverContext DriverContext { get; set; }

    /// <summary>
    /// Writes a console trace line prefixed with the local time in the round-trip "o" format, which
    /// includes the date, fractional seconds and the UTC offset, so traces from different calls can
    /// be put in order.
    /// </summary>
    static void WriteLine(string tx)
    {
        Console.WriteLine($"{DateTime.Now:o} : " + tx);
    }

    public void KeepAlive()
    {
        WriteLine("KeepAlive");
        // Most entry points call DriverContext.UpdateLastUsed first. KeepAlive does only that and
        // a console trace, so a caller can make the call without naming any session.
        DriverContext.UpdateLastUsed();
    }

    public ICollection<PluginDriverInformation> GetAllPluginDrivers(string path)
    {
        // Lists the drivers found under path and needs no session. The loader reads definition
        // files and driver DLLs, and each loaded entry goes through the same conversion used for
        // the current driver. There is no try/catch here, so a failure reaches the caller without
        // the LogError wrapping used elsewhere.
        WriteLine("GetAllPluginDrivers from: " + path);
        DriverContext.UpdateLastUsed();
        // load from folder 
        var exceptionLogger = new ReflectionExceptionLogger(DriverContext.Log, "DRARIVELDriver load: {0}");
        var loader =
            new PluginLoader(new PluginDefinitionFileReader(), new PluginDllReader(exceptionLogger),
                exceptionLogger);

        // ToList forces the deferred Select to run now. Every conversion, and any exception it
        // raises, therefore happens inside this call and not while the reply is serialized.
        return loader
            .LoadFromFolder(path)
            .Select(s => CreatePluginDriverInfo(s.FullDefFileName, s.DriverDefinition))
            .ToList();
    }

    public PluginDriverInformation GetPluginDriverInformation()
    {
        try
        {
            // Describes the driver already loaded into this process, using the file name and
            // definition held by DriverContext. No session is needed, so this works before
            // Connect.
            WriteLine("GetPluginDriverInformation");
            DriverContext.UpdateLastUsed();
            // load static data from driverdefinition file or object defined inside driver dll file; non-hardware-specific stuff only
            return CreatePluginDriverInfo(DriverContext.DriverFileName, DriverContext.DriverDefinition);
        }
        catch (Exception ex)
        {
            // Handlers write throw LogError(...) or throw ExceptionHandling(...). Those helpers
            // log and return a DriverProxyException that wraps the original, and the throw stays
            // at the call site so the compiler sees every path end.
            throw LogError(nameof(GetPluginDriverInformation), ex);
        }
    }

    static PluginDriverInformation CreatePluginDriverInfo(string fileName, DriverDefinition definition)
    {
        // Copies the static DriverInfo section of a definition into the contract type.
        // SupportedProducts becomes an array of id and name pairs, and schemes go through
        // ConvertSchemes, so an unknown scheme is dropped instead of failing the whole
        // description. A null definition or DriverInfo throws a NullReferenceException here.
        return new PluginDriverInformation
        {
            DriverFileName = fileName,
            DriverId = definition.DriverInfo.Id,
            DriverName = definition.DriverInfo.Name,
            GroupName = definition.DriverInfo.GroupName,
            DriverVersion = definition.DriverInfo.Version,
            SupportedProducts = definition
                .DriverInfo
                .SupportedProducts
                .Select(s => new SupportedProductInformation { Id = s.Id, Name = s.Name })
                .ToArray(),
            MaxHardwarePerProcess = definition.DriverInfo.MaxHardwarePerProcess,
            SchemeInformation = ConvertSchemes(definition.DriverInfo.SupportedSchemes)
        };
    }


    /// <summary>
    /// Converts the device discovery schemes supported by the driver into scheme information for the process boundary.
    /// Unknown scheme types are logged and skipped.
    /// </summary>
    /// <param name="schemes"></param>
    /// <returns></returns>
    static ICollection<SchemeInformation> ConvertSchemes(ICollection<ISchemeDefinition> schemes)
    {
        // The result keeps the input order of the recognized schemes. For example, the list
        // [ONVIF, unknown type, mDNS] gives two entries, ONVIF then mDNS.
        var result = new List<SchemeInformation>();
        foreach (var scheme in schemes)
        {
            var schemeInformation = new SchemeInformation();
                
            // Type patterns are tried top to bottom and the first match wins. A scheme class
            // derived from one of these types is reported under that type's case.
            switch (scheme)
            {
                case ONVIFScheme onvifScheme:
                    // ONVIF matching is described by two regular expressions, passed as strings
                    // under fixed parameter keys.
                    schemeInformation.SchemeName = "ONVIF";
                    schemeInformation.SchemeParameters["NameRegex"] = onvifScheme.NameRegex;
                    schemeInformation.SchemeParameters["HardwareRegex"] = onvifScheme.HardwareRegex;
                    break;
                case UPnPScheme upnpScheme:
                    // UPnP carries both exact values and regex forms for model and model number,
                    // plus the manufacturer. Each value is copied as given.
                    schemeInformation.SchemeName = "UPnP";
                    schemeInformation.SchemeParameters["Model"] = upnpScheme.Model;
                    schemeInformation.SchemeParameters["ModelRegex"] = upnpScheme.ModelRegex;
                    schemeInformation.SchemeParameters["ModelNumber"] = upnpScheme.ModelNumber;
                    schemeInformation.SchemeParameters["ModelNumberRegex"] = upnpScheme.ModelNumberRegex;
                    schemeInformation.SchemeParameters["Manufacturer"] = upnpScheme.Manufacturer;
                    break;
                case MDNSScheme mdnsScheme:
                    schemeInformation.SchemeName = "mDNS";
                    schemeInformation.SchemeParameters["DataRegex"] = mdnsScheme.DataRegex;
                    schemeInformation.SchemeParameters["ModelRegex"] = mdnsScheme.ModelRegex;
                    break;
                case PingARPScheme pingARPScheme:
                    schemeInformation.SchemeName = "PingARP";
                    // The OUI is formatted with the invariant culture, so the parameter string
                    // does not depend on the process locale.
                    schemeInformation.SchemeParameters["OUI"] = pingARPScheme.OUI.ToString(CultureInfo.InvariantCulture);
                    break;
                default:
                    // Unrecognized scheme types are logged with their runtime type name. The
                    // continue skips the Add below, so no empty entry is sent.
                    DriverContext.Log.LogError("Unknown scheme type '{0}' found. Will be ignored.", scheme.GetType().Name);
                    continue;
            }

            result.Add(schemeInformation);
        }

        return result;
    }

    public int Connect(Uri url, string userName, string password, ICollection<DriverFrameworkShared.HardwareSetting> hardwareSettings)
    {
        // Registers a new session for url, then asks the driver definition to connect and stores
        // the returned container on that session. The id returned here is what every later
        // session-based call must pass.
        WriteLine($"DriverProcessServiceImplementation.Connect called with url {url}");
        SessionContext sessionContext;

        try //Catches exceptions before openning communication layer
        {
            WriteLine("DriverProcessService ... Connect -> Initialize");
            // The session is added before the driver connects. The id therefore exists while the
            // driver call runs, and the container is attached only after the driver's Connect
            // returns.
            sessionContext = _sessionManager.AddContext(url);
            WriteLine("DriverProcessService ... SessionId = " + sessionContext.SessionId.ToString(CultureInfo.InvariantCulture) + ", url=" + url);
            var localUri = new Uri($"http://localhost");
            try
            {
                localUri = new UriBuilder(url).Uri;
            }
            catch (ArgumentNullException e)
            {
                // The null-url case is only traced, and the connection proceeds against the
                // localhost fallback.
                WriteLine("Init: Uri Builder exception: " + e);
            }

            // if known driver types (yes)
            if (DriverContext.DriverDefinition != null)
            {
                // With no driver definition this block is skipped, and the session id is returned
                // without a container. GetProductInformation reports that state as IDLE.
                var securePassword = new SecureString();
                // A null password produces an empty SecureString instead of failing, so the driver
                // always receives a SecureString instance.
                if (password != null)
                {
                    foreach (var ch in password) // passwords might otherwise be stored in plain text. Historically this caused driver developers to be reluctant of supporting passwords.
                    {
                        securePassword.AppendChar(ch);
                    }
                }
                // Hardware settings are converted to plugin types first. A null collection becomes
                // an empty list.
                sessionContext.Container = DriverContext.DriverDefinition.Connect(localUri, userName, securePassword, ConvertHardwareSettings(hardwareSettings));
            }
            WriteLine("DriverProcessService ... Connect -> Initialize done");
            return sessionContext.SessionId;
        }
        catch (AuthenticationException ex)
        {
            WriteLine("DriverProcessService ... Connect -> Initialize failed: login issue");
            // Login failures from the driver become a DriverProxyException with code 1001, and the
            // communication failures below get code 1002. Both keep the driver's message. Any
            // other exception leaves Connect without being wrapped or logged.
            throw new DriverProxyException(ex.Message, 1001);
        }
        catch (ConnectionLostException ex)
        {
            WriteLine("DriverProcessService ... Connect -> Initialize failed: communication issue");
            throw new DriverProxyException(ex.Message, 1002);
        }
    }

    public void Disconnect(int sessionId)
    {
        try
        {
            WriteLine("DriverProcessService.PerformDisconnect ... SessionId = " + sessionId.ToString(CultureInfo.CurrentCulture));
            // GetSession throws for an unknown id. Disconnecting the same id twice therefore fails
            // the second time with a DriverProxyException.
            var session = GetSession(sessionId);

            // The session is removed before the connection manager is closed. If Close throws, the
            // id still can no longer be used.
            _sessionManager.Remove(sessionId);
            // A null ConnectionManager is allowed; in that case removing the session is the whole
            // disconnect.
            if (session.Container.ConnectionManager != null)
            {
                session.Container.ConnectionManager.Close();
            }
        }
        catch (Exception ex)
        {
            throw LogError(nameof(Disconnect), ex);
        }
    }

    public ProductInformation GetProductInformation(int sessionId)
    {
        try
        {
            WriteLine("GetProductInformation, sessionID=" + sessionId.ToString(CultureInfo.CurrentCulture));

            // Without a driver definition the session has no container, so the call is refused at
            // once. The ArgumentException is turned into a DriverProxyException by the catch
            // below.
            if (DriverContext.DriverDefinition == null)
            {
                throw new ArgumentException("Driver instance is IDLE, does not support GetProductInformation");
            }

            // The driver's product information is copied field by field into the contract
            // ProductInformation.
            var productInformation = GetSession(sessionId).Container.ConfigurationManager.FetchProductInformationCorporate();
            return new ProductInformation
            {
                HardwareId = productInformation.HardwareId,
                ProductName = productInformation.ProductName,
                ProductVersion = productInformation.ProductVersion,
                ProductId = productInformation.ProductId,
                MacAddress = productInformation.MacAddress,
                FirmwareVersion = productInformation.FirmwareVersion,
                Firmware = productInformation.Firmware,
                HardwareName = productInformation.HardwareName,
                SerialNumber = productInformation.SerialNumber
            };
        }
        catch (Exception ex)
        {
            throw LogError(nameof(GetProductInformation), ex);
        }
    }

    public HardwareInfo GetHardwareInformation(int sessionId)
    {
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine("GetHardwareInformation - SessionId: " + sessionId.ToString(CultureInfo.CurrentCulture));
            // Devices are converted before the HardwareInfo is built. EdgeSupport can then be set
            // when at least one device has a stream with remote playback support.
            var session = GetSession(sessionId);

            // fetch dynamically configured information-configuration; use only data adapted to this actual hardware
            var hwDef = session.Container.ConfigurationManager.FetchHardwareDefinition();

            // convert plugin types to local process types
            var devices = hwDef.Devices.Select(BuildDriverDeviceInfo).ToArray();
            // Events and setup fields are converted one to one, and HardwareSettings is passed
            // through unchanged. MaxParallelDevices is never below 1: a missing PlaybackManager
            // gives 1, a reported 0 or -3 gives 1, and a reported 4 stays 4.
            return new HardwareInfo
            {
                AllEvents = hwDef.Events.Select(BuildEventDataType).ToArray(),
                AllDevices = devices,
                AllFields = hwDef.Fields.Select(CloneField).ToArray(),
                HardwareSettings = hwDef.HardwareSettings,
                EdgeSupport = devices.Any(s => s.RemotePlaybackSupport),
                MaxParallelDevices = Math.Max(session.Container.PlaybackManager?.MaxParallelDevices ?? 1, 1)
            };
        }
        catch (Exception ex)
        {
            throw LogError(nameof(GetHardwareInformation), ex);
        }
    }

    public void StoreEventSubscription(int sessionId, HashSet<Guid> events)
    {
        // A null set is rejected before the try. It reaches the caller as a plain
        // ArgumentNullException and is not logged.
        if (events == null) throw new ArgumentNullException(nameof(events));
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine("StoreEventSubscription (SessionId: " + sessionId.ToString(CultureInfo.CurrentCulture) + ", count of events:" + events.Count.ToString(CultureInfo.CurrentCulture));
            // The whole subscription set is handed to the session's event subscriber in one call.
            // This layer does not filter or check the event ids.
            GetSession(sessionId).Container.EventSubscriber.StoreSubscriptions(events);
        }
        catch (Exception ex)
        {
            throw LogError(nameof(StoreEventSubscription), ex);
        }
    }

    /// <summary>
    /// Called regularly by the system to check for new events.
    /// </summary>
    /// <param name="sessionId"></param>
    public ICollection<DriverEvent> FetchDriverEvents(int sessionId)
    {
        try
        {
            DriverContext.UpdateLastUsed();

            var session = GetSession(sessionId);

            var driverEvents = new List<DriverEvent>();
            // Setting timeout on wait
            session.Container.EventSubscriber.WaitForEvents(MaxEventWaitTime);
            // The wait above is given MaxEventWaitTime, which is 1000 ms. The events issued by
            // then are popped, and each is copied into the contract DriverEvent with its source
            // id, event type and metadata.
            var issuedEvents = session.Container.EventSubscriber.PopIssuedEvents();
            foreach (var driverEvent in issuedEvents)
            {
                driverEvents.Add(new DriverEvent(driverEvent.SourceId, driverEvent.EventType, driverEvent.Metadata));
            }

            // Only non-empty batches are traced, so regular polls with nothing pending do not
            // flood the console. In that case an empty list is returned, not null.
            if (driverEvents.Count > 0)
            {
                WriteLine("FetchDriverEvents returns: " + driverEvents.Count.ToString(CultureInfo.CurrentCulture) + " events");
            }
            return driverEvents;
        }
        catch (Exception ex)
        {
            throw LogError(nameof(FetchDriverEvents), ex);
        }
    }


    public void UpdateSettings(int sessionId, ICollection<DriverFrameworkShared.HardwareSetting> hardwareSettings,
        ICollection<DriverFrameworkShared.DeviceSetting> deviceSettings, ICollection<DriverFrameworkShared.StreamSetting> streamSettings,
        ICollection<DriverFrameworkShared.MetadataSetting> metadataSettings)
    {
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine("UpdateSettings - SessionId: " + sessionId.ToString(CultureInfo.CurrentCulture));
            var session = GetSession(sessionId);

            // All four kinds of settings are merged into one ISetting list, in the order hardware,
            // device, stream, metadata, and handed to the settings manager in a single call. A
            // null collection of any kind adds nothing.
            var settings = new List<ISetting>();
            settings.AddRange(ConvertHardwareSettings(hardwareSettings));
            settings.AddRange(ConvertDeviceSettings(deviceSettings));
            settings.AddRange(ConvertStreamSettings(streamSettings));
            settings.AddRange(ConvertMetadataSettings(metadataSettings));
            session.Container.SettingsManager.UpdateSettings(settings);
        }
        catch (Exception ex)
        {
            throw LogError(nameof(UpdateSettings), ex);
        }
    }

    /// <summary>
    /// Bound given to the event subscriber's wait on each FetchDriverEvents poll: one second.
    /// </summary>
    readonly TimeSpan MaxEventWaitTime = TimeSpan.FromMilliseconds(1000);

    public Guid CreateStream(int sessionId, string deviceId, Guid streamId)
    {
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine("CreateStream - SessionId: " + sessionId.ToString(CultureInfo.CurrentCulture));
            var session = GetSession(sessionId);

            // The container exposes the stream manager through a more general type, which is cast
            // to the concrete StreamManager here. A container holding another implementation gets
            // an InvalidCastException, which is logged and rethrown.
            return ((StreamManager)session.Container.StreamManager).CreateStream(deviceId, streamId);
        }
        catch (Exception ex)
        {
            throw LogError(nameof(CreateStream), ex);
        }
    }

    /// <summary>
    /// Static, so it is shared by every instance serving calls. Live frame bytes are written to
    /// memory-mapped storage keyed by stream session id, and only that id and the length go back in
    /// the reply.
    /// </summary>
    static readonly IMemoryStreamWriter _streamWriter = new MemoryMappedStreamWriter();
    /// <summary>
    /// Static session registry. Connect adds to it, Disconnect removes from it, and each
    /// session-based call finds its SessionContext here by id.
    /// </summary>
    static readonly SessionManager _sessionManager = new SessionManager();

    public LiveStreamResult GetLiveFrame(int sessionId, Guid streamSessionId, TimeSpan timeout)
    {
        DriverContext.UpdateLastUsed();
        try
        {
            var session = GetSession(sessionId);
            // Asks the concrete StreamManager, cast as in CreateStream, for the next live frame,
            // waiting up to the caller's timeout.
            var liveFrame = ((StreamManager)session.Container.StreamManager).GetLiveFrame(streamSessionId, timeout);
            // A valid status can still arrive without a header or data. That case falls through to
            // NoData below instead of writing a partial frame.
            if (liveFrame.StreamLiveStatus == VideoOS.Platform.DriverFramework.Data.StreamLiveStatus.Valid)
            {
                if (liveFrame.Header != null && liveFrame.Data != null)
                {
                    // The header bytes and the frame data are handed to the writer together under
                    // streamSessionId. An empty Guid from the writer means nothing was stored, so
                    // NoData is reported and the caller polls again.
                    var memoryMappedFileId = _streamWriter.Write(streamSessionId, liveFrame.Header.HeaderData, liveFrame.Data);
                    if (memoryMappedFileId == Guid.Empty)
                    {
                        return new LiveStreamResult { Status = StreamLiveStatus.NoData };
                    }
                    // DataLength is the sum of both parts. For example, a 40-byte header with 1000
                    // bytes of data gives 1040.
                    return new LiveStreamResult { Status = StreamLiveStatus.DataReceived, DataLength = liveFrame.Header.HeaderData.Length + liveFrame.Data.Length, MemoryMappedFileId = memoryMappedFileId };
                }
                return new LiveStreamResult { Status = StreamLiveStatus.NoData };
            }
            // A driver timeout is reported as NoData so the caller polls again. Every other
            // non-valid status ends the stream as NoConnection.
            return new LiveStreamResult { Status = (liveFrame.StreamLiveStatus == VideoOS.Platform.DriverFramework.Data.StreamLiveStatus.Timeout ? StreamLiveStatus.NoData : StreamLiveStatus.NoConnection) };
        }
        catch (Exception ex)
        {
            throw LogError(nameof(GetLiveFrame), ex);
        }
    }

    public void DestroyStream(int sessionId, Guid streamSessionId)
    {
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine("DestroyStream");
            // The session is read straight from the manager, without GetSession's unknown-id
            // check.
            var session = _sessionManager.Get(sessionId);
            ((StreamManager)session.Container.StreamManager).DestroyStream(streamSessionId);
            // The driver stream is destroyed first, then the memory-mapped data kept for the same
            // streamSessionId is released. If the driver call throws, the release is not reached.
            _streamWriter.Destroy(streamSessionId);
        }
        catch (Exception ex)
        {
            throw LogError(nameof(DestroyStream), ex);
        }
    }

    public ICollection<string> GetPresets(int sessionId, string deviceId)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("GetPresets");
        // In the PTZ, output and command handlers the session lookup runs before the try. Their
        // catch blocks use ExceptionHandling, which also writes the stack trace to the log.
        var session = _sessionManager.Get(sessionId);
        try
        {
            // Preset names come straight from the driver's PtzManager for this device.
            return session.Container.PtzManager.GetPresets(deviceId);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(GetPresets), ex);
        }
    }

    public void AddPreset(int sessionId, string deviceId, string name)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("AddPreset");
        var session = _sessionManager.Get(sessionId);
        try
        {
            // The preset name is passed unchanged; this layer does not validate it or check for
            // duplicates.
            session.Container.PtzManager.AddPreset(deviceId, name);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(AddPreset), ex);
        }
    }

    public void UpdatePreset(int sessionId, string deviceId, string name)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("UpdatePreset");
        var session = _sessionManager.Get(sessionId);
        try
        {
            session.Container.PtzManager.UpdatePreset(deviceId, name);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(UpdatePreset), ex);
        }
    }

    public void DeletePreset(int sessionId, string deviceId, string name)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("DeletePreset");
        var session = _sessionManager.Get(sessionId);
        try
        {
            session.Container.PtzManager.DeletePreset(deviceId, name);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(DeletePreset), ex);
        }
    }

    public void ActivatePreset(int sessionId, string deviceId, string name)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("ActivatePreset");
        var session = _sessionManager.Get(sessionId);
        try
        {
            // Activating a preset sends only the device id and the name; no position data crosses
            // the boundary.
            session.Container.PtzManager.ActivatePreset(deviceId, name);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(ActivatePreset), ex);
        }
    }

    public void CenterAndZoomToRectangle(int sessionId, string deviceId, DriverFrameworkShared.PtzRectangleData rectangleData)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("CenterAndZoomToRectangle");
        // Null rectangle data is rejected before the try. It surfaces as an ArgumentNullException
        // without being logged.
        if (rectangleData == null) throw new ArgumentNullException(nameof(rectangleData));
        var session = _sessionManager.Get(sessionId);
        try
        {
            // All six rectangle values, including the reference width and height, are copied into
            // the plugin PtzRectangleData.
            session.Container.PtzManager.CenterAndZoomToRectangle(deviceId,
                new PtzRectangleData
                {
                    Bottom = rectangleData.Bottom,
                    Left = rectangleData.Left,
                    RefHeight = rectangleData.RefHeight,
                    RefWidth = rectangleData.RefWidth,
                    Right = rectangleData.Right,
                    Top = rectangleData.Top
                });
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(CenterAndZoomToRectangle), ex);
        }
    }

    public void CenterOnPositionInView(int sessionId, string deviceId, DriverFrameworkShared.PtzCenterData centerData)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("CenterOnPositionInView");
        if (centerData == null) throw new ArgumentNullException(nameof(centerData));
        var session = _sessionManager.Get(sessionId);
        try
        {
            // The center point, zoom and reference size are copied into the plugin PtzCenterData.
            session.Container.PtzManager.CenterOnPositionInView(deviceId,
                new PtzCenterData
                {
                    CenterX = centerData.CenterX,
                    CenterY = centerData.CenterY,
                    RefHeight = centerData.RefHeight,
                    RefWidth = centerData.RefWidth,
                    Zoom = centerData.Zoom
                });
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(CenterOnPositionInView), ex);
        }
    }

    public PtzGetAbsoluteData GetAbsolutePosition(int sessionId, string deviceId)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("GetAbsolutePosition");
        var session = _sessionManager.Get(sessionId);
        try
        {
            var data = session.Container.PtzManager.GetAbsolutePosition(deviceId);
            // A null position from the driver is returned as null, not as a zeroed position, so
            // callers must handle null.
            if (data == null) return null;

            return new PtzGetAbsoluteData
            {
                Pan = data.Pan,
                Tilt = data.Tilt,
                Zoom = data.Zoom
            };
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(GetAbsolutePosition), ex);
        }
    }

    public void Move(int sessionId, string deviceId, string direction)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("Move");
        var session = _sessionManager.Get(sessionId);
        try
        {
            // Move and MoveRelative both end in PtzManager.MoveRelative, with the direction string
            // unchanged.
            session.Container.PtzManager.MoveRelative(deviceId, direction);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(Move), ex);
        }
    }

    public void MoveAbsolute(int sessionId, string deviceId, VideoOS.IO.Drivers.DriverFrameworkShared.PtzMoveAbsoluteData moveAbsoluteData)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("MoveAbsolute");
        if (moveAbsoluteData == null) throw new ArgumentNullException(nameof(moveAbsoluteData));
        var session = _sessionManager.Get(sessionId);
        try
        {
            // All five values, including AllowRepeats and Speed, are copied into the plugin
            // PtzMoveAbsoluteData.
            session.Container.PtzManager.MoveAbsolute(deviceId,
                new PtzMoveAbsoluteData
                {
                    Pan = moveAbsoluteData.Pan,
                    Tilt = moveAbsoluteData.Tilt,
                    Zoom = moveAbsoluteData.Zoom,
                    AllowRepeats = moveAbsoluteData.AllowRepeats,
                    Speed = moveAbsoluteData.Speed
                });
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(MoveAbsolute), ex);
        }
    }

    public void MoveStart(int sessionId, string deviceId, VideoOS.IO.Drivers.DriverFrameworkShared.PtzMoveStartData ptzArgs)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("MoveStart");
        if (ptzArgs == null) throw new ArgumentNullException(nameof(ptzArgs));
        var session = _sessionManager.Get(sessionId);
        try
        {
            // Each axis carries both a value and its own speed, copied pair by pair into the
            // plugin type.
            session.Container.PtzManager.MoveStart(deviceId,
                new PtzMoveStartData
                {
                    Pan = ptzArgs.Pan,
                    PanSpeed = ptzArgs.PanSpeed,
                    Tilt = ptzArgs.Tilt,
                    TiltSpeed = ptzArgs.TiltSpeed,
                    Zoom = ptzArgs.Zoom,
                    ZoomSpeed = ptzArgs.ZoomSpeed
                });
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(MoveStart), ex);
        }
    }

    public void MoveRelative(int sessionId, string deviceId, string direction)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("MoveRelative");
        var session = _sessionManager.Get(sessionId);
        try
        {
            session.Container.PtzManager.MoveRelative(deviceId, direction);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(MoveRelative), ex);
        }
    }

    public void MoveStop(int sessionId, string deviceId)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("MoveStop");
        var session = _sessionManager.Get(sessionId);
        try
        {
            session.Container.PtzManager.MoveStop(deviceId);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(MoveStop), ex);
        }
    }

    public void LensCommand(int sessionId, string deviceId, string command)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("LensCommand");
        var session = _sessionManager.Get(sessionId);
        try
        {
            // The lens command string is passed through without parsing.
            session.Container.PtzManager.LensCommand(deviceId, command);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(LensCommand), ex);
        }
    }

    public void MoveHome(int sessionId, string deviceId)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("MoveHome");
        var session = _sessionManager.Get(sessionId);
        try
        {
            session.Container.PtzManager.MoveHome(deviceId);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(MoveHome), ex);
        }
    }

    public void SetAux(int sessionId, string deviceId, int auxNumber, bool enable)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("SetAux");
        var session = _sessionManager.Get(sessionId);
        try
        {
            // The aux number and the on/off flag are passed unchanged; this layer does not check
            // the number's range.
            session.Container.PtzManager.SetAux(deviceId, auxNumber, enable);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(SetAux), ex);
        }
    }

    public bool? GetOutputState(int sessionId, string deviceId)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("GetOutputState");
        var session = _sessionManager.Get(sessionId);
        try
        {
            // The nullable result from the output manager is returned as is, so a null from the
            // driver reaches the caller.
            return session.Container.OutputManager.IsActivated(deviceId);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(GetOutputState), ex);
        }
    }

    public void SetOutputActivated(int sessionId, string deviceId, bool activated)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("SetOutputActivated");
        var session = _sessionManager.Get(sessionId);
        try
        {
            // The single flag selects one of two output manager calls: true activates, false
            // deactivates.
            if (activated)
            {
                session.Container.OutputManager.ActivateOutput(deviceId);
            }
            else
            {
                session.Container.OutputManager.DeactivateOutput(deviceId);
            }
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(SetOutputActivated), ex);
        }
    }

    public void TriggerOutput(int sessionId, string deviceId, int durationInMS)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("TriggerOutput");
        var session = _sessionManager.Get(sessionId);
        try
        {
            // The duration in milliseconds is passed unchanged, with no range check here.
            session.Container.OutputManager.TriggerOutput(deviceId, durationInMS);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(TriggerOutput), ex);
        }
    }

    public string DriverCommand(int sessionId, string deviceId, string command, string parameters)
    {
        DriverContext.UpdateLastUsed();
        WriteLine("DriverCommand");
        var session = _sessionManager.Get(sessionId);
        // Unlike the other handlers that use the manager directly, this one turns a missing
        // session into its own DriverProxyException before calling the driver.
        if (session == null)
        {
            throw new DriverProxyException("Session id not found");
        }
        try
        {
            // The command and its parameters are free-form strings. Only the driver's
            // CommandExecutor interprets them, and its string result is returned unchanged.
            return session.Container.CommandExecutor.ExecuteCommand(deviceId, command, parameters);
        }
        catch (Exception ex)
        {
            throw ExceptionHandling(nameof(DriverCommand), ex);
        }
    }

    public Guid CreateSpeakerStream(int sessionId, string deviceId)
    {
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine("CreateSpeakerStream");
            var session = GetSession(sessionId);
            // Returns the id of the new speaker stream. SendSpeakerFrame and DestroySpeakerStream
            // take this id as streamInstance.
            return session.Container.SpeakerManager.CreateSpeakerStream(deviceId);
        }
        catch (Exception ex)
        {
            throw LogError(nameof(CreateSpeakerStream), ex);
        }
    }

    public bool SendSpeakerFrame(int sessionId, Guid streamInstance, byte[] data)
    {
        DriverContext.UpdateLastUsed();
        try
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            var session = GetSession(sessionId);
            // AudioHeader is built from the full buffer, not from a slice.
            var audioHeader = new AudioHeader(data); // hardware header is included in data body
            // Everything after the first 42 bytes is audio payload; for example, a 1066-byte
            // buffer gives 1024 bytes. A buffer shorter than 42 bytes gives a negative array size,
            // which throws and is logged and rethrown.
            var audioData = new byte[data.Length - 42];
            for (var i = 42; i < data.Length; i++) // copy bytes. 42 - SpeakerDataHeader size
                audioData[i - 42] = data[i];
            var result = session.Container.SpeakerManager.SendFrame(streamInstance, audioHeader, audioData);

            // Any speaker status other than OK becomes false. Exceptions still reach the caller as
            // DriverProxyException.
            return result == SpeakerStreamStatus.OK;
        }
        catch (Exception ex)
        {
            throw LogError(nameof(SendSpeakerFrame), ex);
        }
    }

    public void DestroySpeakerStream(int sessionId, Guid streamInstance)
    {
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine("DestroySpeakerStream");
            var session = _sessionManager.Get(sessionId);
            // The session comes straight from the manager, without GetSession's check.
            session.Container.SpeakerManager.Destroy(streamInstance);
        }
        catch (Exception ex)
        {
            throw LogError(nameof(DestroySpeakerStream), ex);
        }
    }

    public Guid CreatePlayback(int sessionId, string deviceId)
    {
        WriteLine(
            $"CreatePlayback called with sessionId {sessionId}, deviceId {deviceId}");
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} - SessionId: {1}", nameof(CreatePlayback),
                sessionId));
            var session = _sessionManager.Get(sessionId);

            // Returns the playback id that MoveTo, Navigate, ReadData, GetSequences and
            // DestroyPlayback use to address this playback.
            return session.Container.PlaybackManager.Create(deviceId);
        }
        catch (Exception ex)
        {
            throw LogError(nameof(CreatePlayback), ex);
        }
    }

    public bool MoveTo(int sessionId, Guid playbackId, DateTime dateTime, MoveCriteria moveCriteria)
    {
        WriteLine(
            $"{nameof(MoveTo)} called with sessionId {sessionId}");
        try
        {
            DriverContext.UpdateLastUsed();
            var session = _sessionManager.Get(sessionId);

            // The contract move criteria are converted to the driver framework's type by an
            // extension method before the playback manager moves. The bool result is returned
            // unchanged.
            return session.Container.PlaybackManager.MoveTo(playbackId, dateTime, moveCriteria.ToDriverFrameworkMoveCriteria());
        }
        catch (Exception ex)
        {
            throw LogError(nameof(MoveTo), ex);
        }
    }

    public bool Navigate(int sessionId, Guid playbackId, NavigateCriteria navigateCriteria)
    {
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} - SessionId: {1}", nameof(Navigate), sessionId));
            var session = _sessionManager.Get(sessionId);

            // The navigate criteria are converted the same way as in MoveTo, and the driver's bool
            // result is returned as is.
            return session.Container.PlaybackManager.Navigate(playbackId, navigateCriteria.ToDriverFrameworkNavigateCriteria());
        }
        catch (Exception ex)
        {
            throw LogError(nameof(Navigate), ex);
        }
    }

    public PlaybackReadResponse ReadData(int sessionId, Guid playbackId)
    {
        WriteLine(nameof(ReadData));
        try
        {
            DriverContext.UpdateLastUsed();
            var session = _sessionManager.Get(sessionId);
            var getDataResult = session.Container.PlaybackManager.ReadData(playbackId);
            // A missing result or missing frame list is returned as null, not as an empty
            // response.
            if (getDataResult == null || getDataResult.Frames == null)
            {
                return null;
            }

            var frames = new List<PlaybackFrame>();

            foreach (var getFrame in getDataResult.Frames)
            {
                // A frame without a header or without data aborts the whole read with an
                // ArgumentException, which is logged and rethrown. No partial frame list is
                // returned.
                if (getFrame.Header == null)
                    throw new ArgumentException("GetData frame has Header = null");

                if (getFrame.Data == null)
                    throw new ArgumentException("GetData frame has Data = null");

                var headerLength = getFrame.Header.HeaderData.Length;
                var dataLength = getFrame.Data.Length;
                // Header and data are joined into one buffer, header first. For example, a 3-byte
                // header and 5 bytes of data give 8 bytes, with the header at positions 0 to 2 and
                // the data at 3 to 7.
                var combinedData = new byte[headerLength + dataLength];
                for (var index = 0; index < headerLength; index++)
                {
                    combinedData[index] = getFrame.Header.HeaderData[index];
                }

                for (var index = 0; index < dataLength; index++)
                {
                    combinedData[headerLength + index] = getFrame.Data[index];
                }

                frames.Add(new PlaybackFrame
                {
                    HeaderAndData = combinedData,
                    AnyMotion = getFrame.AnyMotion
                });
            }
            // Next, Previous and SequenceNumber are copied from the driver result alongside the
            // converted frames.
            return new PlaybackReadResponse
            {
                Frames = frames,
                Next = getDataResult.Next,
                Previous = getDataResult.Previous,
                SequenceNumber = getDataResult.SequenceNumber
            };
        }
        catch (Exception ex)
        {
            throw LogError(nameof(ReadData), ex);
        }
    }

    public ICollection<SequenceEntry> GetSequences(int sessionId, Guid playbackId, SequenceType sequenceType,
        DateTime dateTime, TimeSpan maxTimeBefore, int maxCountBefore, TimeSpan maxTimeAfter, int maxCountAfter)
    {
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} - SessionId: {1}", nameof(GetSequences),
                sessionId));
            var session = _sessionManager.Get(sessionId);

            // The sequence type is mapped to the platform enum by EnumConverters. The time window
            // and the count limits before and after are passed unchanged.
            var entryCollection = session.Container.PlaybackManager.GetSequences(playbackId,
                EnumConverters.ToPlatform(sequenceType), dateTime, maxTimeBefore, maxCountBefore, maxTimeAfter,
                maxCountAfter);

            // A null collection from the driver becomes an empty array, and each entry keeps only
            // its start and end time.
            return entryCollection == null
                ? new DriverFrameworkShared.SequenceEntry[0]
                : entryCollection.Select(seq => new DriverFrameworkShared.SequenceEntry(seq.StartTime, seq.EndTime))
                    .ToArray();
        }
        catch (Exception ex)
        {
            throw LogError(nameof(GetSequences), ex);
        }
    }

    public void DestroyPlayback(int sessionId, Guid playbackId)
    {
        try
        {
            DriverContext.UpdateLastUsed();
            WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} - SessionId: {1}", nameof(DestroyPlayback),
                sessionId));
            var session = _sessionManager.Get(sessionId);

            session.Container.PlaybackManager.Destroy(playbackId);
        }
        catch (Exception ex)
        {
            // Unlike the other handlers, this one does not rethrow the logged exception.
            // DestroyPlayback returns normally even when destroying the playback fails.
            LogError(nameof(DestroyPlayback), ex);
        }
    }

    #region Private methods

    static DriverFrameworkShared.EventDataType BuildEventDataType(EventDefinition hwEvent)
    {
        // Copies one hardware-level event definition into the contract type.
        // GetHardwareInformation applies it to each event of the hardware definition.
        return new DriverFrameworkShared.EventDataType()
        {
            DisplayName = hwEvent.DisplayName,
            ReferenceId = hwEvent.ReferenceId,
            NameReferenceId = hwEvent.NameReferenceId,
            CounterReferenceId = hwEvent.CounterReferenceId
        };
    }

    static DriverDeviceInfo BuildDriverDeviceInfo(DeviceDefinitionBase pluginDevice)
    {
        WriteLine(
            FormattableString.Invariant($"Plugin device {pluginDevice.DisplayName} found"));

        ICollection<StreamDefinition> streams = null;
        var deviceRemotePlaybackSupport = false;

        // Only stream devices carry streams. A device's remote playback flag is true when any of
        // its streams supports remote playback, and GetHardwareInformation derives EdgeSupport
        // from these flags.
        if (pluginDevice is StreamDeviceDefinition streamDeviceDefinition)
        {
            streams = BuildDeviceStreams(streamDeviceDefinition);
            deviceRemotePlaybackSupport = streams.Any(s => s.RemotePlaybackSupport);
        }
        else
        {
            // For devices without streams
            streams = new StreamDefinition[0];
        }

        // A missing display name becomes a fixed placeholder and missing settings become an empty
        // dictionary. Because of the as casts, PtzSupport is null for non-camera devices and
        // OutputSupport is null for non-output devices. The device type enum is sent as its
        // integer value.
        return new DriverDeviceInfo()
        {
            DeviceId = pluginDevice.DeviceId,
            DeviceName = pluginDevice.DisplayName ?? "No name from driver",
            DeviceIndex = pluginDevice.DeviceIndex,
            DeviceType = (int)pluginDevice.DeviceType,
            Settings = pluginDevice.Settings != null
                ? pluginDevice.Settings
                : new Dictionary<string, string>(),
            DeviceEvents = BuildDeviceEvents(pluginDevice),
            Streams = streams,
            RemotePlaybackSupport = deviceRemotePlaybackSupport,
            PtzSupport = BuildPtzSupport(pluginDevice as CameraDeviceDefinition),
            OutputSupport = BuildOutputSupport(pluginDevice as OutputDeviceDefinition)
        };
    }

    static Exception ExceptionHandling(string method, Exception e)
    {
        // Used by the PTZ, output and command handlers. It is the same as LogError but adds the
        // stack trace to the log entry.
        return LogError(method, e, true);
    }

    static Exception LogError(string method, Exception e)
    {
        // Logs without the stack trace; used by the session, settings, stream, speaker and
        // playback handlers.
        return LogError(method, e, false);
    }

    static Exception LogError(string method, Exception e, bool stackTrace)
    {
#pragma warning disable CA2254
        // The method name and the exception message fill the first two placeholders. The third
        // holds the stack trace, or an empty string when stackTrace is false.
        DriverContext.Log.LogError("Method {0} throw exception: {1}; {2}", method, e.Message,
            stackTrace ? e.StackTrace : string.Empty);
#pragma warning restore CA2254

        // The returned exception prefixes the message and keeps the original as the inner
        // exception. Callers throw it themselves.
        return new DriverProxyException("Driver throw exception:" + e.Message, e);
    }

    #region Convert process->plugin

    /// <summary>
    /// Converts from collection of objects on the process side of the boundary to the plugin side of the boundary.
    /// As the serialization uses different namespaces on the two sides, a copy of the objects are needed.
    /// </summary>
    /// <param name="settings"></param>
    /// <returns></returns>
    static List<HardwareSetting> ConvertHardwareSettings(ICollection<DriverFrameworkShared.HardwareSetting> settings)
    {
        var result = new List<HardwareSetting>();
        // A null collection gives an empty list, so Connect and UpdateSettings can pass settings
        // on without their own null checks.
        if (settings != null)
        {
            foreach (var setting in settings)
            {
                result.Add(new HardwareSetting(setting.Key, setting.Value));
            }
        }

        return result;
    }

    /// <summary>
    /// Converts from collection of objects on the process side of the boundary to the plugin side of the boundary.
    /// As the serialization uses different namespaces on the two sides, a copy of the objects are needed.
    /// </summary>
    /// <param name="settings"></param>
    /// <returns></returns>
    static List<DeviceSetting> ConvertDeviceSettings(ICollection<DriverFrameworkShared.DeviceSetting> settings)
    {
        var result = new List<DeviceSetting>();
        if (settings != null)
        {
            foreach (var setting in settings)
            {
                // Each device setting keeps its key, device id and value. Null input gives an
                // empty list.
                result.Add(new DeviceSetting(setting.Key, setting.DeviceId, setting.Value));
            }
        }

        return result;
    }

    /// <summary>
    /// Converts from collection of objects on the process side of the boundary to the plugin side of the boundary.
    /// As the serialization uses different namespaces on the two sides, a copy of the objects are needed.
    /// </summary>
    /// <param name="settings"></param>
    /// <returns></returns>
    static List<StreamSetting> ConvertStreamSettings(ICollection<DriverFrameworkShared.StreamSetting> settings)
    {
        var result = new List<StreamSetting>();
        if (settings != null)
        {
            foreach (var setting in settings)
            {
                // Each stream setting keeps its key, device id, stream id and value. Null input
                // gives an empty list.
                result.Add(new StreamSetting(setting.Key, setting.DeviceId, setting.StreamId, setting.Value));
            }
        }

        return result;
    }

    /// <summary>
    /// Converts from collection of objects on the process side of the boundary to the plugin side of the boundary.
    /// As the serialization uses different namespaces on the two sides, a copy of the objects are needed.
    /// </summary>
    /// <param name="settings"></param>
    /// <returns></returns>
    static List<MetadataSetting> ConvertMetadataSettings(ICollection<DriverFrameworkShared.MetadataSetting> settings)
    {
        var result = new List<MetadataSetting>();
        if (settings != null)
        {
            foreach (var setting in settings)
            {
                // Each metadata setting also carries its metadata type, besides key, device id,
                // stream id and value.
                result.Add(new MetadataSetting(setting.Key, setting.DeviceId, setting.StreamId, setting.MetadataType,
                    setting.Value));
            }
        }

        return result;
    }

    #endregion

    #region Convert plugin->process

    /// <summary>
    /// Convert info about the specific device into info about all available events for the device.
    /// </summary>
    /// <param name="deviceDefinition"></param>
    /// <returns></returns>
    static List<DriverFrameworkShared.EventDataType> BuildDeviceEvents(DeviceDefinitionBase deviceDefinition)
    {
        var result = new List<DriverFrameworkShared.EventDataType>();
        // Devices without DeviceEvents get an empty list instead of null.
        if (deviceDefinition.DeviceEvents != null)
            foreach (var hwDevEvent in deviceDefinition.DeviceEvents)
            {
                result.Add(new DriverFrameworkShared.EventDataType
                {
                    DisplayName = hwDevEvent.DisplayName,
                    ReferenceId = hwDevEvent.ReferenceId,
                    NameReferenceId = hwDevEvent.NameReferenceId,
                    CounterReferenceId = hwDevEvent.CounterReferenceId
                });
            }

        return result;
    }

    static ICollection<DriverFrameworkShared.StreamDefinition> BuildDeviceStreams(StreamDeviceDefinition streamDeviceDefinition)
    {
        // A stream device whose Streams collection is null yields an empty array.
        if (streamDeviceDefinition.Streams == null)
        {
            return new DriverFrameworkShared.StreamDefinition[0];
        }
            
        var result = new List<DriverFrameworkShared.StreamDefinition>();
        foreach (var s in streamDeviceDefinition.Streams)
        {
            // Metadata types are copied per stream, and a null list becomes an empty array.
            var metadataTypes = s.MetadataTypes != null
                ? s.MetadataTypes.Select(meta => new DriverFrameworkShared.MetadataSupport
                {
                    MetadataType = meta.MetadataType,
                    ValidTime = meta.ValidTime,
                    DisplayName = meta.DisplayName,
                    DisplayNameId = meta.DisplayNameId,
                    Settings = meta.Settings
                }).ToArray()
                : new DriverFrameworkShared.MetadataSupport[0];

            // StreamType receives the same value as ReferenceId.
            result.Add(new DriverFrameworkShared.StreamDefinition
            {
                DisplayName = s.DisplayName,
                ReferenceId = s.ReferenceId,
                StreamType = s.ReferenceId,
                Settings = s.Settings,
                MetadataSupport = metadataTypes,
                RemotePlaybackSupport = s.RemotePlaybackSupport
            });
        }

        return result;
    }

    /// <summary>
    /// Build device Ptz information and convert from plugin to process data type.
    /// </summary>
    /// <param name="cameraDevice"></param>
    /// <returns></returns>
    static DriverFrameworkShared.PtzSupport BuildPtzSupport(CameraDeviceDefinition cameraDevice)
    {
        // Returns null when the device is not a camera, because the caller passes the result of an
        // as cast, or when the camera declares no PTZ support.
        if (cameraDevice == null)
        {
            return null;
        }

        PtzSupport ptzSupport = cameraDevice.PtzSupport;
        if (ptzSupport == null)
        {
            return null;
        }

        // Pan, tilt and zoom each go through BuildMoveSupport and presets go through
        // BuildPresetSupport; the four flags are copied directly.
        return new DriverFrameworkShared.PtzSupport
        {
            CenterSupport = ptzSupport.CenterSupport,
            DiagonalSupport = ptzSupport.DiagonalSupport,
            HomeSupport = ptzSupport.HomeSupport,
            RectangleSupport = ptzSupport.RectangleSupport,
            PanSupport = BuildMoveSupport(ptzSupport.PanSupport),
            TiltSupport = BuildMoveSupport(ptzSupport.TiltSupport),
            ZoomSupport = BuildMoveSupport(ptzSupport.ZoomSupport),
            PresetSupport = BuildPresetSupport(ptzSupport.PresetSupport)
        };
    }

    /// <summary>
    /// Build device Output information and convert from plugin to process data type.
    /// </summary>
    /// <param name="outputDevice"></param>
    /// <returns></returns>
    static DriverFrameworkShared.OutputSupport BuildOutputSupport(OutputDeviceDefinition outputDevice)
    {
        if (outputDevice == null)
        {
            // Returns null for any device that is not an output device, because the caller passes
            // the result of an as cast.
            return null;
        }
        return new DriverFrameworkShared.OutputSupport()
        {
            SetStateSupported = outputDevice.SupportSetState,
            TriggerSupported = outputDevice.SupportTrigger
        };
    }

    /// <summary>
    /// Build device Ptz Move information and convert from plugin to process data type.
    /// </summary>
    /// <param name="pluginMoveSupport"></param>
    /// <returns></returns>
    static DriverFrameworkShared.PtzMoveSupport BuildMoveSupport(Platform.DriverFramework.Definitions.PtzMoveSupport pluginMoveSupport)
    {
        // Copies the six per-axis capability flags into the contract type.
        return new DriverFrameworkShared.PtzMoveSupport
        {
            AbsoluteSupport = pluginMoveSupport.AbsoluteSupport,
            AutomaticSupport = pluginMoveSupport.AutomaticSupport,
            RelativeSupport = pluginMoveSupport.RelativeSupport,
            SpeedSupport = pluginMoveSupport.SpeedSupport,
            StartSupport = pluginMoveSupport.StartSupport,
            StopSupport = pluginMoveSupport.StopSupport
        };
    }

    /// <summary>
    /// Build device Ptz Preset information and convert from plugin to process data type.
    /// </summary>
    /// <param name="pluginPresetSupport"></param>
    /// <returns></returns>
    static DriverFrameworkShared.PresetSupport BuildPresetSupport(Platform.DriverFramework.Definitions.PresetSupport pluginPresetSupport)
    {
        // Copies the five preset capability flags into the contract type.
        return new DriverFrameworkShared.PresetSupport
        {
            AbsoluteSpeedSupport = pluginPresetSupport.AbsoluteSpeedSupport,
            LoadFromDeviceSupport = pluginPresetSupport.LoadFromDeviceSupport,
            QueryAbsolutePositionSupport = pluginPresetSupport.QueryAbsolutePositionSupport,
            SetPresetSupport = pluginPresetSupport.SetPresetSupport,
            SpeedSupport = pluginPresetSupport.SpeedSupport
        };
    }

    static SetupField CloneField(ISetupField field)
    {
        // Converts a setup field into the contract SetupField. FieldType is set to a fixed type
        // name and DefaultValue to a string, so one contract type can carry every field kind. The
        // shared values are set first.
        var result = new SetupField()
        {
            Key = field.Key,
            DisplayName = field.DisplayName,
            DisplayNameReferenceId = field.DisplayNameReferenceId.ToString(),
            ReadOnly = field.IsReadOnly,
            Visible = field.IsVisible,
            ReferenceId = field.ReferenceId.ToString()
        };

        var stringSetupfield = field as StringSetupField;
        var enumSetupField = field as EnumSetupField;
        var boolSetupField = field as BoolSetupField;
        var intSetupField = field as NumberSetupField;
        var doubleSetupField = field as DoubleSetupField;
        // The casts are checked in the order string, enum, bool, number, double. The first
        // non-null one decides the FieldType.
        if (stringSetupfield != null)
        {
            result.FieldType = "String";
            result.DefaultValue = stringSetupfield.DefaultValue;
        }
        else if (enumSetupField != null)
        {
            result.FieldType = "Enum";
            result.DefaultValue = enumSetupField.DefaultValue;
            // Each enum option keeps its key, display name and both reference ids.
            result.EnumOptions = enumSetupField.EnumList.Select(
                s => new EnumOption
                {
                    Key = s.Key,
                    DisplayName = s.DisplayName,
                    DisplayNameReferenceId = s.DisplayNameReferenceId,
                    ReferenceId =s.ReferenceId
                }).ToList();
        }
        else if (boolSetupField != null)
        {
            result.FieldType = "Bool";
            // Bool defaults are sent in lower case, so true becomes "true", not "True".
            result.DefaultValue = boolSetupField.DefaultValue.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
        }
        else if (intSetupField != null)
        {
            result.FieldType = "Int";
            result.MinIntValue = intSetupField.MinValue;
            result.MaxIntValue = intSetupField.MaxValue;
            result.IntResolution = intSetupField.Resolution;
            // Numeric defaults use the invariant culture, so 2.5 is sent as "2.5" even on a locale
            // with a decimal comma. Min, max and resolution keep their typed values.
            result.DefaultValue = intSetupField.DefaultValue.ToString(CultureInfo.InvariantCulture);
        }
        else if (doubleSetupField != null)
        {
            result.FieldType = "Double";
            result.MinDoubleValue = doubleSetupField.MinValue;
            result.MaxDoubleValue = doubleSetupField.MaxValue;
            result.DoubleResolution = doubleSetupField.Resolution;
            result.DefaultValue = doubleSetupField.DefaultValue.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            // An unhandled field type is traced and replaced by a blank SetupField. The entry
            // stays in AllFields but has no key or name.
            Trace.WriteLine("Unhandled fieldtype: " + field.Key);
            return new SetupField();
        }

        return result;
    }

    #endregion

    private static SessionContext GetSession(int sessionId)
    {
        // Looks up a session and turns an unknown id into a DriverProxyException whose message is
        // the same for every caller. Handlers that call _sessionManager.Get directly skip this
        // check.
        var sessionContext = _sessionManager.Get(sessionId);
        if (sessionContext == null)
        {
            throw new DriverProxyException("Disconnect: Unknown session id");
        }

        return sessionContext;
    }

    #endregion
}
