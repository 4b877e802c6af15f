/*
 * Camera device of a VPS hardware driver. It owns a DataPipe, created once with an empty property
 * name, that VpsMediaStream pulls frames from. On construction it records its id on the hardware's
 * shared VpsStream. It exposes its definition and settings to the stream for frame rate and
 * keyframe lookups, reports no edge storage, and implements no custom commands.
 */
using System;
using System.IO;
using VideoOS.Platform.Live;
using VideoOS.Platform.Proxy;
using VideoOS.Common.Integration;
using VideoOS.Platform.Proxy.SystemHealthAPI;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// VPS Camera device driver
    /// </summary>
    public class VpsCameraDeviceDriver : MediaDeviceBase, VideoOS.Common.Integration.Drivers.ICameraDevice
    {
        /// <summary>
        /// Source of the state reported by GetCombinedStreamState; while it is null the device
        /// reports Idle.
        /// </summary>
        private VpsMediaStream stream;
        /// <summary>
        /// Gets or sets the parent hardware driver
        /// </summary>
        public VpsHardwareDriver ParentHardware { get; set; }

        /// <summary>
        /// Sets and gets the data pipe associated with the device.
        /// </summary>
        public DataPipe DataPipe { get; } = new DataPipe("");

        /// <summary>
        /// Constructor for VpsCameraDeviceDriver
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="parent"></param>
        /// <param name="deviceDefinition"></param>
        /// <param name="settingsXml"></param>
        /// <param name="tag"></param>
        public VpsCameraDeviceDriver(System.Guid deviceId,
                                   VideoOS.Common.Integration.HardwareDriverBase parent,
                                   VideoOS.Common.Integration.Definition.DeviceDefinition deviceDefinition,
                                   string settingsXml,
                                   string tag)
            :
            base(deviceId, parent, deviceDefinition, settingsXml, tag)
        {
            // The cast throws InvalidCastException if the parent is any other hardware driver
            // type.
            ParentHardware = (VpsHardwareDriver)parent;
            // The hardware's VpsStream is shared, so a camera constructed later on the same
            // hardware would replace this id.
            ParentHardware.Stream.DeviceId = deviceId;
        }

        /// <summary>
        /// Exposes the protected Definition, and below the protected Settings, so VpsMediaStream
        /// can compute SettingsFps and KeyframeInterval.
        /// </summary>
        internal VideoOS.Common.Integration.Definition.DeviceDefinition DeviceDefinitionInternal
        {
            get { return Definition; }
        }

        internal VideoOS.Common.Integration.DriverSettings DriverSettingsInternal
        {
            get { return Settings; }
        }

        /// <inheritdoc />
        public override string DeviceType
        {
            get { return "Camera"; }
        }

        /// <inheritdoc />
        protected override void OnSettingsChanged(VideoOS.Common.Integration.SettingChangedEventData[] events)
        {
            // Currently no specific device settings handled
        }

        /// <inheritdoc />
        public override Common.Integration.Drivers.StreamState GetCombinedStreamState()
        {
            if (stream != null)
                return stream.State;

            return Common.Integration.Drivers.StreamState.Idle;
        }

        /// <inheritdoc />
        public override bool EdgeStorageSupported()
        {
            // Edge storage is reported as unsupported, and CreateEdgeStream below throws
            // NotImplementedException if it is called.
            return false;
        }

        /// <inheritdoc />
        public override Common.Integration.Drivers.IEdgeMediaStream CreateEdgeStream(int deviceIndex, int streamIndex)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void CustomCommand(string command)
        {
            // Both custom command entry points throw NotImplementedException.
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <inheritdoc />
        public override string CustomCommandWithResponse(string command, string parameter)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }

}
