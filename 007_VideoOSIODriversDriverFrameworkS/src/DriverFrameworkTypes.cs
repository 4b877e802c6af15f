using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceModel;
using VideoOS.IO.Drivers.Interop;
using VideoOS.Platform.Primitives;

namespace VideoOS.IO.Drivers.DriverFrameworkShared
{
    /// <summary>
    /// The numeric values are part of the startup contract between processes. Keep the existing
    /// numbers and add new modes with new values, because None = 0 is what an unset field turns
    /// into.
    /// </summary>
    public enum DriverProcessMode
    {
        /// <summary>
        /// None specified - should not be used. Here to support backwards compatibility
        /// </summary>
        None = 0,
        /// <summary>
        /// Driver process will only serve plugin drivers from the assemblies names specified in the parameter
        /// list to the driver process.
        /// Typically all plugin drivers from the same assembly is served by the driver process instance.
        /// </summary>
        DriverListMode = 1,
        /// <summary>
        /// Driver process will server the plugin driver named specified in the parameter list to the driver process.
        /// Typically only one plugin driver is served by the driver process instance.
        /// </summary>
        SingleDriverMode = 2,
    }

    /// <SUMMARY>
    /// Contains information about the arguments that a driver framework process is provided with at startup.
    /// </SUMMARY>
    [Serializable]
    public class DriverProcessArguments
    {
        /// <summary>
        /// Gets or sets the id of the instance to which named pipes will be created by the driver process
        /// </summary>
        /// <value>
        /// The driver framework driver process pipe instance id.
        /// </value>
        public Guid InstanceId
        {
            // The driver process uses this id to name the pipes it creates, so both sides must
            // agree on it. Guid.Empty is what an unset value reads as.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the driver process mode.
        /// When <see cref="DriverProcessMode"/> is SingleDriverMode then the plugin driver is named in <see cref="PluginDriverName"/>.
        /// </summary>
        /// <value>
        /// The driver framework driver process mode.
        /// </value>
        public DriverProcessMode DriverProcessMode
        {
            // A value left unset reads as None, which the enum documents as unsupported.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the plugin driver.
        /// Used when mode is SingleDriverMode - otherwise not used.
        /// </summary>
        /// <value>
        /// <c>null</c> (not used) when mode is DriverListMode.
        /// Name of plugin driver when mode is SingleDriverMode.
        /// </value>
        public string PluginDriverName
        {
            // This is only read in SingleDriverMode. In DriverListMode it is expected to be null,
            // so readers must not assume that it is set.
            get;
            set;
        }
    }

    /// <summary>
    /// Criteria used when moving to a location in time during playback
    /// </summary>
    [Serializable]
    public enum MoveCriteria
    {
        /// <summary>
        /// The nearest location
        /// </summary>
        Nearest = 0,
        /// <summary>
        /// The location before the specified time
        /// </summary>
        Before = 1,
        /// <summary>
        /// The location at or before the specified time
        /// </summary>
        AtOrBefore = 2,
        /// <summary>
        /// The location after the specified time
        /// </summary>
        After = 3,
        /// <summary>
        /// The location at or after the specified time
        /// </summary>
        AtOrAfter = 4,
    }

    /// <summary>
    /// Criteria used when navigating frames and sequences during playback
    /// </summary>
    [Serializable]
    public enum NavigateCriteria
    {
        /// <summary>
        /// The first frame
        /// </summary>
        First = 0,
        /// <summary>
        /// The last frame
        /// </summary>
        Last = 1,
        /// <summary>
        /// The next frame
        /// </summary>
        Next = 2,
        /// <summary>
        /// The previous frame
        /// </summary>
        Previous = 3,
        /// <summary>
        /// The next sequence
        /// </summary>
        NextSequence = 4,
        /// <summary>
        /// The previous sequence
        /// </summary>
        PreviousSequence = 5,
    }

    /// <summary>
    /// The type of sequences to search for
    /// </summary>
    [Serializable]
    public enum SequenceType
    {
        /// <summary>
        /// Recording sequences
        /// </summary>
        Recording = 0,
        /// <summary>
        /// Motion sequences
        /// </summary>
        Motion = 1,
    }

    /// <summary>
    /// Driver Framework RPC interface
    /// </summary>
    [ServiceContract]
    public interface IDriverFrameworkProcess
    {
        /// <summary>
        /// KeepAlive is used by the Recording Server to delay shutdown of the DriverFramework process.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void KeepAlive();
        
        /// <summary>
        /// Called by the Recording Server when adding a DriverFramework Driver to let the user select Driver types.
        /// </summary>
        /// <param name="path">Directory where the plugin drivers are located</param>
        /// <returns>A collection of <see cref="PluginDriverInformation"/> objects that can be used to configure Plugin Drivers.</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        ICollection<PluginDriverInformation> GetAllPluginDrivers(string path);

        /// <summary>
        /// Gets the plugin driver information.
        /// </summary>
        /// <returns>Information about the plugin driver served by the driver process.</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        PluginDriverInformation GetPluginDriverInformation();
        
        /// <summary>
        /// Connect to the hardware.
        /// </summary>
        /// <param name="url">URL to connect to for this hardware</param>
        /// <param name="userName">User name if credentials a needed when connecting to the hardware</param>
        /// <param name="password">Password if credentials are needed when connecting to the hardware</param>
        /// <param name="hardwareSettings">Additional parameters needed to connect to the hardware</param>
        /// <returns>Session id to be used for the rest of the communication.</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        int Connect(Uri url, string userName, string password, ICollection<HardwareSetting> hardwareSettings);

        /// <summary>
        /// HardwareId, ProductName, ProductVersion, and ProductId are returned from the driver. Other properties are filled by data from the plugin.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <returns>Product information provided by the driver and the Plugin Driver after a successful connection (<see cref="Connect"/>)</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        ProductInformation GetProductInformation(int sessionId);
        
        /// <summary>
        /// Disconnect is called when a hardware device is removed, the XProtect configuration is changed or the server is shut down.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void Disconnect(int sessionId);

        /// <summary>
        /// Get information about the devices that the plugin driver can interact with - Hardware Devices, Edge Storage devices...
        /// A Hardware Device must have MetadataSupport and a Playback Device must have RemotePlaybackSupport among its Streams for Remote Playback to be possible.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <returns>All devices supported by the driver.</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        HardwareInfo GetHardwareInformation(int sessionId);
        
        /// <summary>
        /// Sends changed settings for the hardware, its devices, streams and metadata to the driver.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="hardwareSettings">List of Hardware name/value pairs.</param>
        /// <param name="deviceSettings">List of Device name/value pairs for specific DeviceData's.</param>
        /// <param name="streamSettings">List of Stream name/value pairs for specific Streams that can be specific to a device.</param>
        /// <param name="metadataSettings">List of MetaData type and Metadata name/value pairs for specific Metadatastream.</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void UpdateSettings(int sessionId, ICollection<HardwareSetting> hardwareSettings, ICollection<DeviceSetting> deviceSettings, ICollection<StreamSetting> streamSettings, ICollection<MetadataSetting> metadataSettings);

        /// <summary>
        /// The Recording Server requests a new live stream from a driver.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="streamId">Stream Id as found in <see cref="StreamDefinition"/>.ReferenceId</param>
        /// <returns>The driver instance for this stream request</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        Guid CreateStream(int sessionId, string deviceId, Guid streamId);
        
        /// <summary>
        /// The Recording Server requests a new frame from the driver.
        /// The data is stored as one frame in a shared memory area and it will then be read using a new API.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="streamSessionId">Stream Instance Id as returned from CreateStream</param>
        /// <param name="timeout">Indicates how long the Recording Server is willing to wait before it needs the information. This inform how long the driver may wait for a new frame before returning.</param>
        /// <returns>Information about the data</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        LiveStreamResult GetLiveFrame(int sessionId, Guid streamSessionId, TimeSpan timeout);
        
        /// <summary>
        /// Destroy a stream instance
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="streamSessionId">Stream Instance Id as returned from CreateStream</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void DestroyStream(int sessionId, Guid streamSessionId);

        /// <summary>
        /// Invoked when the event subscription changes to allow the driver-fw process to be aware of what events are needed.
        /// 
        /// There will always be an event subscription from any connected device or driver to ensure that the process is flushing events.
        /// 
        /// Events will only be fetched from the driver if they have been added with the DriverEvent method in the driver.
        /// 
        /// Events can of course be triggered independent of whether they have been subscribed to by the driver.
        /// If an event have been triggered that has not been subscribed to by anything in the system it will be discarded by the driver-fw.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="events">A collection of stream ids that have an event subscription</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void StoreEventSubscription(int sessionId, HashSet<Guid> events);

        /// <summary>
        /// Driver Framework periodically fetches events from the driver. This method should not take very long in the driver. It shoud fetch information already fetched by other means and just return it.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <returns>events from the driver.</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        ICollection<DriverEvent> FetchDriverEvents(int sessionId);

        /// <summary>
        /// Return a collection of PTZ Preset names
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <returns>A list of preset names</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        ICollection<string> GetPresets(int sessionId, string deviceId);

        /// <summary>
        /// This is actually UpdatePreset but it also creates if it does not exist
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="name">Preset name to use in existing or new preset</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void AddPreset(int sessionId, string deviceId, string name);

        /// <summary>
        /// See <see cref="AddPreset"/> - this method also updates an existing preset
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="name">Preset name to use in existing or new preset</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void UpdatePreset(int sessionId, string deviceId, string name);

        /// <summary>
        /// Deletes the preset with name as provided by <see cref="AddPreset"/>
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="name">Preset name to delete</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void DeletePreset(int sessionId, string deviceId, string name);

        /// <summary>
        /// Enables an existing PTZ Preset by name
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="name">Preset name to activate</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void ActivatePreset(int sessionId, string deviceId, string name);

        /// <summary>
        /// Enables a PTZ Center and Zoom to a rectangle
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="rectangleData">Rectangle data in terms of <see cref="PtzRectangleData"/></param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void CenterAndZoomToRectangle(int sessionId, string deviceId, PtzRectangleData rectangleData);

        /// <summary>
        /// Enables a PTZ Center on a point in a view.
        /// The Point is given in terms of <see cref="PtzCenterData"/> and the coordinates is from a view area that is defined by <see cref="PtzCenterData"/>.RefWidth and <see cref="PtzCenterData"/>.RefHeight.
        /// This means that the driver hardware must figure out a scaling factor by converting the <see cref="PtzCenterData"/> coordinates back to a coordinate system that fits the PTZ Hardware - 
        /// because that is what their API uses - possible by converting back to a Mega Pixel image.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="centerData">Center coordinates in terms of <see cref="PtzCenterData"/></param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void CenterOnPositionInView(int sessionId, string deviceId, PtzCenterData centerData);

        /// <summary>
        /// Enables retrieving the absolute position of the PTZ hardware in device independent terms.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <returns><see cref="PtzGetAbsoluteData"/> containing the PTZ position</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        PtzGetAbsoluteData GetAbsolutePosition(int sessionId, string deviceId);
        
        /// <summary>
        /// Enables a relative moving of the device. Direction = "Down", "Up", "Left", "Right", "DownLeft", "DownRight", "UpLeft", "UpRight", "ZoomIn", "ZoomOut"
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="direction">Direction =
        /// <see cref="PtzMoveData.Up"/>,
        /// <see cref="PtzMoveData.Down"/>,
        /// <see cref="PtzMoveData.Left"/>,
        /// <see cref="PtzMoveData.Right"/>,
        /// <see cref="PtzMoveData.DownLeft"/>,
        /// <see cref="PtzMoveData.DownRight"/>,
        /// <see cref="PtzMoveData.UpLeft"/>,
        /// <see cref="PtzMoveData.UpRight"/>,
        /// <see cref="PtzMoveData.ZoomIn"/>,
        /// <see cref="PtzMoveData.ZoomOut"/>.
        /// </param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void Move(int sessionId, string deviceId, string direction);

        /// <summary>
        /// Enables an absolute moving of the device using 'device independent terms'
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="moveAbsoluteData">Expected PTZ position in <see cref="PtzMoveAbsoluteData"/></param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void MoveAbsolute(int sessionId, string deviceId, PtzMoveAbsoluteData moveAbsoluteData);

        /// <summary>
        /// Enables absolute moving of the device to the Home position
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void MoveHome(int sessionId, string deviceId);

        /// <summary>
        /// Enables starting float movement (move often uses integer 'steps') in for instance in Management Client and for Joystick movement.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="ptzArgs">Speed and direction that the movement should have</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void MoveStart(int sessionId, string deviceId, PtzMoveStartData ptzArgs);

        /// <summary>
        /// Enables a relative moving of the device in the given direction - see <see cref="PtzMoveData"/> for the supported values.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="direction">Direction as defined by <see cref="PtzMoveData"/></param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void MoveRelative(int sessionId, string deviceId, string direction);

        /// <summary>
        /// Enables Management Client float movement stop button
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void MoveStop(int sessionId, string deviceId);
        
        /// <summary>
        /// Enables controlling the lens of a ptz camera by specifying a command. Refer short list of values under <see cref="LensCommandData"/>.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="command">Command to control the lens =
        /// <see cref="LensCommandData.FocusAuto"/>,
        /// <see cref="LensCommandData.FocusUp"/>,
        /// <see cref="LensCommandData.FocusDown"/>,
        /// <see cref="LensCommandData.FocusStop"/>,
        /// <see cref="LensCommandData.FocusUpStart"/>,
        /// <see cref="LensCommandData.FocusDownStart"/>,
        /// <see cref="LensCommandData.BrightnessUp"/>,
        /// <see cref="LensCommandData.BrightnessDown"/>,
        /// <see cref="LensCommandData.BrightnessReset"/>,
        /// <see cref="LensCommandData.IrisUp"/>,
        /// <see cref="LensCommandData.IrisDown"/>,
        /// <see cref="LensCommandData.IrisReset"/>,
        /// <see cref="LensCommandData.GainUp"/>,
        /// <see cref="LensCommandData.GainDown"/>,
        /// <see cref="LensCommandData.GainReset"/>,
        /// <see cref="LensCommandData.ShutterUp"/>,
        /// <see cref="LensCommandData.ShutterDown"/>,
        /// <see cref="LensCommandData.ShutterReset"/>
        /// </param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void LensCommand(int sessionId, string deviceId, string command);

        /// <summary>
        /// Enables setting the state of an auxiliary switch (lights, smart wiper, ...) in a hardware switch
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="auxNumber">Some hardware has more than one switch</param>
        /// <param name="enable">Whether to enable or disable</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void SetAux(int sessionId, string deviceId, int auxNumber, bool enable);

        /// <summary>
        /// Enables getting the state of an output - device independent
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <returns>If the output state has been established returns whether the output is 'logically' activated or not, otherwise it returns null</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        bool? GetOutputState(int sessionId, string deviceId);

        /// <summary>
        /// Enables the Management Client to set the state of an output.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="activated">True means the 'logical' state of the output is activated, False is deactivated</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void SetOutputActivated(int sessionId, string deviceId, bool activated);

        /// <summary>
        /// Enables Rule engine Output that has been triggered by the XProtect Rule engine. Typically this method will simply call SetOutputActivated twice with specified time between
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="durationInMS">Triggered duration in milliseconds</param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void TriggerOutput(int sessionId, string deviceId, int durationInMS);

        /// <summary>
        /// Enables Management Client to allow driver specific functionality
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <param name="command">Command to send</param>
        /// <param name="parameters">Parameters being an XmlBlob that use the following format:
        /// &lt;driver_specific_parameters&gt;A string or xml snippet understood by the specific driver for this command&lt;driver_specific_parameters&gt;</param>
        /// <returns>The result in XML blob format:
        /// &lt;driver_command_result&gt;A string value or an XML Blob&lt;driver_command_result&gt;
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        string DriverCommand(int sessionId, string deviceId, string command, string parameters);

        /// <summary>
        /// Orders the driver to open a stream for sending data FROM the recording server TO the device on a 'speaker out' device.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <returns>ID of the opened stream instance - to be used for SendSpeakerFrame.</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        Guid CreateSpeakerStream(int sessionId, string deviceId);

        /// <summary>
        /// Send data for speaker ou represented by data byte array
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="streamInstance">Stream Instance Id as returned from CreateSpeakerStream</param>
        /// <param name="data">Data to send, but it takes a MediaBlockHeader structure plus a byte array that is of the length specified in the header.</param>
        /// <returns>True if any was sent - the driver may decide how many 'blocks' to work work in any invokation, thus False will mean that no 'blocks' were processed</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        bool SendSpeakerFrame(int sessionId, Guid streamInstance, byte[] data);

        /// <summary>
        /// Destroy a speaker stream instance
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="streamInstance">The stream instance that was returned from <see cref="CreateSpeakerStream"/></param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void DestroySpeakerStream(int sessionId, Guid streamInstance);

        /// <summary>
        /// Create a playback querying object - this must be destroyed
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="deviceId">Device Id as found in <see cref="DriverDeviceInfo"/>.DeviceId</param>
        /// <returns>The reference ID of the playback reading object - the ID to use in method calls to <see cref="IDriverFrameworkProcess"/>.. Streams with the <see cref="StreamDefinition"/>.RemotePlaybackSupport flag sett is the streams that must be used for playback.</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        Guid CreatePlayback(int sessionId, string deviceId);
        
        /// <summary>
        /// Used to go the frame nearest or close to the dateTime.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="playbackId">Playback query object ID returned from <see cref="CreatePlayback"/></param>
        /// <param name="dateTime">UTC date</param>
        /// <param name="moveCriteria">What to look for when finding a sequence</param>
        /// <returns>True if something was found</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        bool MoveTo(int sessionId, Guid playbackId, DateTime dateTime, MoveCriteria moveCriteria);

        /// <summary>
        /// Allows to find first, last, previous and next frames and sequences.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="playbackId">Playback query object ID returned from <see cref="CreatePlayback"/></param>
        /// <param name="navigateCriteria">What side to move over</param>
        /// <returns>Information about the navigation</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        bool Navigate(int sessionId, Guid playbackId, NavigateCriteria navigateCriteria);

        /// <summary>
        /// Read playback data for the current location. Can be called multiple times. Typically used with <see cref="MoveTo"/> followed by multiple calls to ReadData.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="playbackId">Playback query object ID returned from <see cref="CreatePlayback"/></param>
        /// <returns>PlaybackReadResponse object</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        PlaybackReadResponse ReadData(int sessionId, Guid playbackId);

        /// <summary>
        /// Get a list of sequences matching the search criteria. Time intervals are UTC.
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="playbackId">Playback query object ID returned from <see cref="CreatePlayback"/></param>
        /// <param name="sequenceType">Recording or Motion</param>
        /// <param name="dateTime">Location in time where to search from</param>
        /// <param name="maxTimeBefore">Max time before the specified site to search</param>
        /// <param name="maxCountBefore">Max number of sequences to return before the location</param>
        /// <param name="maxTimeAfter">Max time after the specified site to search</param>
        /// <param name="maxCountAfter">Max number of sequences to return after the location</param>
        /// <returns>collection of SequenceEntry's, promarily used by other query methods.</returns>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        ICollection<SequenceEntry> GetSequences(
            int sessionId, 
            Guid playbackId,
            SequenceType sequenceType, 
            DateTime dateTime, 
            TimeSpan maxTimeBefore,
            int maxCountBefore, 
            TimeSpan maxTimeAfter,
            int maxCountAfter);

        /// <summary>
        /// Destroy playback query object ID returned from <see cref="CreatePlayback"/>
        /// </summary>
        /// <param name="sessionId">Session ID as returned from Connect</param>
        /// <param name="playbackId">Playback query object ID returned from <see cref="CreatePlayback"/></param>
        [OperationContract]
        [FaultContract(typeof(DriverProxyException))]
        void DestroyPlayback(int sessionId, Guid playbackId);
    }

    /// <summary>
    /// A collection of well known strings to be used for LensCommand
    /// These constants can also be used from driver documentation for specific cameras. It avoids spelling mistakes.
    ///
    /// The following values are supported:
    /// Focus:         FocusAuto, FocusUp, FocusDown, FocusStop, FocusUpStart, FocusDownStart
    /// Brightness:    BrightnessUp, BrightnessDown, BrightnessReset
    /// Iris:          IrisUp, IrisDown, IrisReset
    /// Gain:          GainUp, GainDown, GainReset
    /// Shutter:       ShutterUp, ShutterDown, ShutterReset
    /// </summary>
    public static class LensCommandData
    {
        /// <summary>
        /// These values go across the RPC boundary as plain strings and are compared by drivers, so
        /// changing a value breaks drivers that match on the old text even if they compile.
        /// </summary>
        public const string
            FocusAuto = "FocusAuto",
            FocusUp = "FocusUp",
            FocusDown = "FocusDown",
            FocusStop = "FocusStop",
            FocusUpStart = "FocusUpStart",
            FocusDownStart = "FocusDownStart",
            BrightnessUp = "BrightnessUp",
            BrightnessDown = "BrightnessDown",
            BrightnessReset = "BrightnessReset",
            IrisUp = "IrisUp",
            IrisDown = "IrisDown",
            IrisReset = "IrisReset",
            GainUp = "GainUp",
            GainDown = "GainDown",
            GainReset = "GainReset",
            ShutterUp = "ShutterUp",
            ShutterDown = "ShutterDown",
            ShutterReset = "ShutterReset";
    }

    /// <summary>
    /// A collection of well known strings to be used for PTZ Move (Move)
    /// These constants can also be used from driver documentation for specific cameras. It avoids spelling mistakes.
    ///
    /// The following values are supported:
    /// Up, Down, Left, Right, DownLeft, DownRight, UpLeft, UpRight, ZoomIn, ZoomOut, Home
    /// </summary>
    public static class PtzMoveData
    {
        /// <summary>
        /// Move and MoveRelative receive these as raw strings. The names and the text must stay
        /// identical, because drivers compare against the text and not against the constant.
        /// </summary>
        public const string
            Down = "Down",
            DownLeft = "DownLeft",
            DownRight = "DownRight",
            Home = "Home",
            Left = "Left",
            Right = "Right",
            Up = "Up",
            UpLeft = "UpLeft",
            UpRight = "UpRight",
            ZoomIn = "ZoomIn",
            ZoomOut = "ZoomOut";
    }

    /// <summary>
    /// Used in repose to IDriverFrameworkProcess.GetLiveFrame
    /// </summary>
    public enum StreamLiveStatus
    {
        /// <summary>
        /// Driver did receive data
        /// </summary>
        DataReceived,
        /// <summary>
        /// Connection is setup with hardware, but no data (yet) received from hardware
        /// </summary>
        NoData,
        /// <summary>
        /// Connection was not able to be setup with hardware
        /// </summary>
        NoConnection
    }
    
    /// <summary>
    /// Used in response to IDriverFrameworkProcess.GetLiveFrame
    /// </summary>
    [Serializable]
    public class LiveStreamResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether the stream has data.
        /// </summary>
        /// <value>
        /// The status of the stream - data is only available when it is DataReceived.
        /// </value>
        public StreamLiveStatus Status
        {
            // DataLength and MemoryMappedFileId only have meaning when this is DataReceived. For
            // NoData or NoConnection, callers must not open shared memory.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the length of the data found in the shared memory buffer.
        /// </summary>
        /// <value>
        /// Data length in bytes.
        /// </value>
        public int DataLength
        {
            // This is the number of header plus data bytes written at offset 0 of the mapped file.
            // The mapping can be up to 20% larger, so the reader must use this value and not the
            // size of the mapping.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the memory mapped file id to read the shared data.
        /// </summary>
        /// <value>
        /// The memory mapped file unique identifier.
        /// </value>
        public Guid MemoryMappedFileId
        {
            // This is the random name part of the Global\ mapping created by the writer. It
            // changes whenever the writer has to grow the area, so the reader must use the id from
            // each result and not a cached one.
            get;
            set;
        }
    }

    /// <summary>
    /// This is the writer's record of one live mapping per stream session. Size is the capacity of
    /// the mapping, not the length of the last frame written.
    /// </summary>
    internal class MemoryMappedFileInfo
    {
        /// <summary>
        /// This is the capacity in bytes that was requested when the mapping was created. Write
        /// compares against it to decide whether the mapping must be recreated.
        /// </summary>
        public long Size
        {
            get;
            set;
        }

        /// <summary>
        /// This id is also the name suffix of the mapping. It differs from the stream session id
        /// that keys the dictionary.
        /// </summary>
        public Guid FileId
        {
            get;
            set;
        }

        /// <summary>
        /// This holds the open handle that keeps the mapping alive. Destroy disposes it, and after
        /// that, readers can no longer open the name.
        /// </summary>
        public MemoryMappedFile File
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Enables writing to shared memory area when transferring data between driver process and Recording Server.
    /// </summary>
    public class MemoryMappedStreamWriter : IMemoryStreamWriter
    {
        /// <summary>
        /// The key is the stream session id, with at most one mapping per stream. Create replaces
        /// an existing entry without disposing it, so callers must call Destroy first when they
        /// replace an entry.
        /// </summary>
        private readonly IDictionary<Guid, MemoryMappedFileInfo> _mappedFiles = new Dictionary<Guid, MemoryMappedFileInfo>();
        /// <summary>
        /// This guards only the dictionary. Creating mappings and writing to views happen outside
        /// the lock, so two Write calls for the same stream at the same time are not serialized.
        /// </summary>
        private readonly object _mappedFilesLock = new object();
        
        /// <summary>
        /// The caller is responsible for removing any previous mapping for the stream. If a
        /// previous entry is still present here, it is overwritten without being disposed.
        /// </summary>
        private MemoryMappedFileInfo Create(Guid streamSessionId, long fileSize)
        {
            // Create a new shared memory area readable by everyone and writable only by the current process identity
            MemoryMappedFileSecurity security = new MemoryMappedFileSecurity();
            // The identity object is only needed to read the user SID, so it is disposed straight
            // away.
            using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
            {
                // Full control for the creating identity lets this process resize nothing but
                // write and dispose its own mapping.
                security.AddAccessRule(new AccessRule<MemoryMappedFileRights>(currentIdentity.User, MemoryMappedFileRights.FullControl, AccessControlType.Allow));
            }
            // The world SID is given Read only, so a reader running under a different account can
            // open the mapping by name, but only this identity can write to it.
            security.AddAccessRule(new AccessRule<MemoryMappedFileRights>(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MemoryMappedFileRights.Read, AccessControlType.Allow));
            // A new name is used for every mapping, so a reader that still holds an old id never
            // opens a mapping of a different size under the same name.
            var mappedFileId = Guid.NewGuid();
            // The Global\ prefix places the name in the session-wide namespace, so a reader in
            // another session can find it. Creating objects in this namespace needs the
            // SeCreateGlobalPrivilege right, and CreateNew throws if the name is already in use.
            var file = MemoryMappedFile.CreateNew($@"Global\{mappedFileId.ToString()}", fileSize, MemoryMappedFileAccess.ReadWrite, MemoryMappedFileOptions.None, security, HandleInheritability.Inheritable);

            // Size records the capacity that was requested, including the headroom from
            // NewFileSize, and not the size of the current frame.
            MemoryMappedFileInfo newFile = new MemoryMappedFileInfo
                                               {
                                                   File = file,
                                                   FileId = mappedFileId,
                                                   Size = fileSize,
                                               };

            // The entry is only published after the mapping exists, so Write never finds an entry
            // whose file is still null.
            lock (_mappedFilesLock)
            {
                // Add to or replace current with the new one
                _mappedFiles[streamSessionId] = newFile;
            }
            return newFile;
        }

        /// <summary>
        /// Go back to using 'regular' RPC methods for data - no more memory mapped files are to be used for this instance ID
        /// </summary>
        /// <param name="streamSessionId"></param>
        public void Destroy(Guid streamSessionId)
        {
            // Disposal happens outside the lock, so a slow unmap never blocks Write or Create for
            // other streams.
            MemoryMappedFileInfo currentFile = null;

            // Removing the entry and disposing the file are two separate steps, so a concurrent
            // Write on the same stream may still hold the file it read before it was removed.
            lock (_mappedFilesLock)
            {
                // Check to see if we have it and remove from dictionary if we do
                if (_mappedFiles.TryGetValue(streamSessionId, out currentFile))
                {
                    // The dictionary entry is removed before disposal, so a later Write for this
                    // stream takes the branch that creates a new mapping.
                    _mappedFiles.Remove(streamSessionId);
                }
            }

            // Destroy the current file if we found it
            currentFile?.File.Dispose();
        }

        /// <summary>
        /// The headroom cuts down how often a mapping is recreated when frames grow a little at a
        /// time. For example, 50000 bytes gives 60000, so frames of up to 60000 bytes reuse the
        /// same mapping. For values above long.MaxValue / 120, the multiplication overflows.
        /// </summary>
        private static long NewFileSize(long requiredSize)
        {
            // We would like to have some extra room, because typically each new frame will be larger than the previous
            // 20% should be enough.
            return requiredSize * 120 / 100;
        }

        /// <summary>
        /// Writes the data block to shared memory for the Recording Server to read.
        /// Creates a new file in memory with a unique file name each time the block is too small to be recreated in memory
        /// The unique file name is returned so the other side, who is unaware of file reopening or reuse, can get this info when they read a data block.
        /// 
        /// </summary>
        /// <param name="streamSessionId">A stream id/instance that identifies a Driver Framework Driver recording stream</param>
        /// <param name="header">The header information as defined by <see cref="MediaBlockHeader"/></param>
        /// <param name="data">Data for the specific stream type - video, audio</param>
        /// <returns>The unique ID for the shared memory block that is used</returns>
        public Guid Write(Guid streamSessionId, byte[] header, byte[] data)
        {
            // A missing header or an empty payload writes nothing. Guid.Empty tells the caller
            // that no shared memory is available for this frame. An empty header with data present
            // is still written.
            if (header == null || data == null || data.Length == 0)
            {
                // Guid.Empty is never the name of a mapping, because Create always uses
                // Guid.NewGuid.
                return Guid.Empty;
            }

            // The entry is looked up under the lock and then used without it. The size check and
            // the write below can see an entry that another thread replaces at the same moment.
            MemoryMappedFileInfo currentFile = null;
            bool foundFile = false;

            lock (_mappedFilesLock)
            {
                // Check to see if we have it
                foundFile = _mappedFiles.TryGetValue(streamSessionId, out currentFile);
            }

            // The header and the payload are stored back to back from offset 0, so the capacity
            // has to cover both. For example, a 40-byte header and 10000 bytes of data need 10040
            // bytes.
            long dataSize = header.Length + data.Length;

            // The null check covers an entry stored as null, which TryGetValue reports as found.
            if (!foundFile || currentFile == null)
            {
                // No current file exist
                currentFile = Create(streamSessionId, NewFileSize(dataSize));
            }
            else if (currentFile.Size < dataSize)
            { 
                // Existing file - if it is too small then recreate
                Destroy(streamSessionId);
                // A mapping is never grown in place. The old mapping is released and a new one
                // with a new id is created, so the returned FileId changes and readers must switch
                // to it. A smaller frame keeps the larger mapping.
                currentFile = Create(streamSessionId, NewFileSize(dataSize));
            }

            // Write data to file - at position 0 so we overwrite what was there before
            using (var accessor = currentFile.File.CreateViewStream())
            {
                // Copy header and data into the memory mapped file
                accessor.Position = 0;
                // The header goes first, because the reader decodes from the start of the mapping.
                // Bytes after header plus data are left over from earlier frames, and readers must
                // ignore them by using the length.
                accessor.Write(header, 0, header.Length);
                // Each call disposes its view, which flushes the view, but the bytes stay valid
                // only as long as this writer keeps the mapping.
                accessor.Write(data, 0, data.Length);
            }
            // The id of the mapping actually used is returned. It is the same as the previous one
            // unless the mapping was recreated above.
            return currentFile.FileId;
        }
    }

    /// <summary>
    /// Defines a shared memory interface for transferring Live data from driver processes to Recording Server.
    /// </summary>
    public interface IMemoryStreamWriter
    {
        /// <summary>
        /// Write the header and data to shared memory - a returned key is valid on the Recording server side
        /// to read the Data for the time defined in the header.
        /// </summary>
        /// <param name="streamSessionId">ID of the stream to use when finding or creating the shared memory buffer - the 'stream is' - not the driver process id - must be used</param>
        /// <param name="header">Header describing the length of the data</param>
        /// <param name="data">Media data to transfer from the driver process to the driver framework process</param>
        /// <returns>Private memory map file name to use on the use/reader side</returns>
        Guid Write(Guid streamSessionId, byte[] header, byte[] data);

        /// <summary>
        /// Destroy are remaing writers that are no longer used.
        /// </summary>
        /// <param name="streamSessionId"></param>
        void Destroy(Guid streamSessionId);
    }

    /// <summary>
    /// Enables reading from shared memory block used when transferring data from driver process to Recording Server.
    /// </summary>
    public class MemoryMappedStreamReader: IMemoryStreamReader
    {
        /// <summary>
        /// Map a name of the shared memory buffer and read data form it and return a <see cref="ReadOnlySharedBuffer"/> object from it.
        /// </summary>
        /// <param name="streamSessionId">Live stream reference ID returned as <see cref="LiveStreamResult"/>.MemoryMappedFileId from GetLiveFrame RPC</param>
        /// <param name="length">Data length returned as LiveStreamResult.DataLength from GetLiveFrame RPC.</param>
        /// <returns>Data block representing the same structure as the old Internal stream data block. Only the header will be used as the byte[] will be set to null instead.</returns>
        public unsafe ReadOnlySharedBuffer Read(Guid streamSessionId, int length)
        {
            // A length of zero or less gives an empty buffer without touching shared memory, so it
            // never throws for a missing mapping in that case.
            if (length < 1)
            {
                // The empty array keeps the return value non-null for callers that check the
                // length.
                return new ReadOnlySharedBuffer(new byte[0]);
            }

            // The name must be built in exactly the same form as in the writer's Create, which is
            // the Global\ prefix followed by the default Guid string. Read rights are enough,
            // because only the world Read rule is granted. If the name no longer exists, this
            // throws.
            using (MemoryMappedFile file = MemoryMappedFile.OpenExisting($@"Global\{streamSessionId.ToString()}", MemoryMappedFileRights.Read))
            {
                // The view covers only the bytes reported by the writer. A length larger than the
                // mapping makes this call throw instead of reading past the end.
                using (MemoryMappedViewAccessor accessor = file.CreateViewAccessor(0, length, MemoryMappedFileAccess.Read))
                {
                    // AcquirePointer adds a reference to the handle, and the matching
                    // ReleasePointer in the finally block releases it even when decoding throws.
                    try
                    {
                        // The pointer only stays valid until ReleasePointer and disposal of the
                        // view, so GetMediaDataBlock must not keep it after it returns.
                        byte* data = null;
                        // If AcquirePointer throws before it succeeds, the finally block still
                        // calls ReleasePointer.
                        accessor.SafeMemoryMappedViewHandle.AcquirePointer(ref data);
                        // The result is returned from inside the using blocks, so the view and the
                        // mapping are unmapped as soon as this returns.
                        return DriverFrameworkMemoryAccessor.GetMediaDataBlock(data, length);
                    }
                    finally
                    {
                        // This balances AcquirePointer. Leaving it out would keep the view handle
                        // referenced and stop it from ever being released.
                        accessor.SafeMemoryMappedViewHandle.ReleasePointer();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Defines a shared memory reader for transferring Live data from driver process to Recording Server.
    /// </summary>
    public interface IMemoryStreamReader
    {
        /// <summary>
        /// Map a name of the shared memory buffer and read data form it and return a <see cref="ReadOnlySharedBuffer"/> object from it.
        /// </summary>
        /// <param name="streamSessionId">Live stream reference ID returned as <see cref="LiveStreamResult.MemoryMappedFileId"/> from GetLiveFrame RPC</param>
        /// <param name="length">Data length returned as <see cref="LiveStreamResult.DataLength"/> from GetLiveFrame RPC.</param>
        /// <returns>Data block representing the same structure as the old Internal stream data block. Only the header will be used as the byte[] will be set to null instead.</returns>
        ReadOnlySharedBuffer Read(Guid streamSessionId, int length);
    }
}
