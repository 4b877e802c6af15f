/*
 * Frame source for a VPS metadata device. It works like the camera stream but is keyed by the
 * device's Index instead of -1. It pulls buffers from whatever DataPipe the device currently
 * holds, so a pipe replaced by a property-name change is picked up on the next pull, and it maps
 * each pull outcome to a stream state.
 */
using System;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.Definition;
using VideoOS.Common.Integration.Drivers;
using VideoOS.Platform.Primitives;

namespace VideoOS.IO.Drivers
{
    internal class VPSMetadataStream : MediaStreamBase
    {
        public VpsMetadataDeviceDriver ParentDevice;
        private volatile bool isStopping;

        public VPSMetadataStream(VpsMetadataDeviceDriver parent, StreamHwid streamHwid, string deviceName, string streamName)
            : base(parent, streamHwid, deviceName, streamName)
        {
            ParentDevice = parent;
        }

        /// <inheritdoc />
        public override double SettingsFps { get => GetSettingsFps(ParentDevice.DeviceDefinitionInternal, ParentDevice.DriverSettingsInternal); }

        /// <inheritdoc />
        public override double KeyframeInterval { get => GetKeyframeInterval(ParentDevice.DeviceDefinitionInternal, ParentDevice.DriverSettingsInternal); }

        /// <inheritdoc />
        public override void StartFeed()
        {
            // Starts the push for this device index first, then clears the pipe's stopping flag so
            // PutData waits again for each buffer to be taken.
            ParentDevice.ParentHardware.Stream.StartVpsLiveStream(ParentDevice.Index, ParentDevice.DataPipe);
            ParentDevice.DataPipe.ResetStoppingStatus();
            base.StartFeed();
        }

        /// <inheritdoc />
        public override void StopFeed()
        {
            base.StopFeed();
            // The feed is stopped in the base class before the VpsStream push for this index ends,
            // and the state is then forced to Idle.
            ParentDevice.ParentHardware.Stream.StopVpsLiveStream(ParentDevice.Index);
            base.SetState(Common.Integration.Drivers.StreamState.Idle);
        }

        /// <inheritdoc />
        protected override ReadOnlySharedBuffer GetNextFrameInternal()
        {
            ReadOnlySharedBuffer result = null;
            try
            {
                // Blocks for up to DefaultNoDataTimeout. An exception set with PutException
                // surfaces here and becomes the Error state.
                result = ParentDevice.DataPipe.TakeData(DefaultNoDataTimeout);
            }
            catch (Exception e)
            {
                SetState(Common.Integration.Drivers.StreamState.Error, e);
                return null;
            }
            if (result != null)
            {
                SetState(Common.Integration.Drivers.StreamState.Started);
            }
            else
            {
                // Reports Idle only after ReleaseFrameThread; a timeout with no data still reports
                // Started.
                if (isStopping)
                {
                    SetState(Common.Integration.Drivers.StreamState.Idle);
                }
                else
                {
                    SetState(Common.Integration.Drivers.StreamState.Started);
                }
            }
            return result;
        }

        /// <inheritdoc />
        public override void ReleaseFrameThread()
        {
            // Set before unblocking, so the woken pull sees it and reports Idle.
            isStopping = true;
            ParentDevice.DataPipe.UnblockTakeData();
        }

        /// <inheritdoc />
        public override void FlushStream(bool waitForData)
        {
        }
    }
}
