/*
 * Metadata device of a VPS hardware driver. It owns a replaceable DataPipe named after the VPS
 * property it carries and registers that pipe with the hardware's shared VpsStream under its
 * device index. Its definition and settings are exposed to VPSMetadataStream for frame rate and
 * keyframe lookups.
 */
using System;
using System.IO;
using VideoOS.Platform.Live;
using VideoOS.Platform.Proxy;
using VideoOS.Common.Integration;
using VideoOS.Platform.Proxy.SystemHealthAPI;
using VideoOS.Common.Integration.Drivers;

namespace VideoOS.IO.Drivers
{
    public class VpsMetadataDeviceDriver : MediaDeviceBase, VideoOS.Common.Integration.Drivers.IMetadata
    {
        private VPSMetadataStream stream;
        public VpsHardwareDriver ParentHardware { get; set; }
        /// <summary>
        /// Starts with an empty property name; a VPSPropertyName setting change replaces the whole
        /// pipe.
        /// </summary>
        public DataPipe DataPipe { get; set; } = new DataPipe("");

        public VpsMetadataDeviceDriver(System.Guid deviceId, HardwareDriverBase parent, VideoOS.Common.Integration.Definition.DeviceDefinition deviceDefinition, string settingsXml, string tag) : base(deviceId, parent, deviceDefinition, settingsXml, tag)
        {
            // The cast throws InvalidCastException for any other hardware driver type.
            ParentHardware = (VpsHardwareDriver)parent;
        }

        internal VideoOS.Common.Integration.Definition.DeviceDefinition DeviceDefinitionInternal
        {
            get { return Definition; }
        }

        internal VideoOS.Common.Integration.DriverSettings DriverSettingsInternal
        {
            get { return Settings; }
        }

        public override string DeviceType
        {
            get { return "Metadata"; }
        }

        protected override void OnSettingsChanged(SettingChangedEventData[] events)
        {
            if (events != null)
            {
                foreach (var eventSetting in events)
                {
                    // Matches only sections whose name starts with "device:8." by ordinal
                    // comparison, together with the exact setting name; all other events are
                    // ignored.
                    if (eventSetting.Section.StartsWith("device:8.", StringComparison.Ordinal) && eventSetting.Name == "VPSPropertyName")
                    {
                        DataPipe = new DataPipe(eventSetting.ValueAfter);
                        // The new pipe is handed to the VpsStream under this device's Index.
                        // VPSMetadataStream reads ParentDevice.DataPipe on every pull, so it
                        // switches to the new pipe on its next frame.
                        ParentHardware.Stream.UpdateVpsLiveStream(Index, DataPipe);
                    }
                }
            }
        }

        /// <inheritdoc/>
        public override Common.Integration.Drivers.StreamState GetCombinedStreamState()
        {
            if (stream != null)
                return stream.State;

            return Common.Integration.Drivers.StreamState.Idle;
        }
        /// <inheritdoc/>
        public override bool EdgeStorageSupported()
        {
            return false;
        }

        /// <inheritdoc/>
        public override IEdgeMediaStream CreateEdgeStream(int deviceIndex, int streamIndex)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public override string CustomCommandWithResponse(string command, string parameter)
        {
            throw new NotImplementedException();
        }
    }
}
