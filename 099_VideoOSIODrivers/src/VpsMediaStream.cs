/*
 * Frame source for a VPS camera device. StartFeed asks the hardware's shared VpsStream to push
 * live data into the device's DataPipe, and the frame loop pulls each buffer from that pipe with a
 * timeout and turns the outcome into a stream state. ReleaseFrameThread wakes a blocked pull so
 * the loop can end. The camera uses index -1 for both start and stop.
 */
using System;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.Definition;
using VideoOS.Platform.Primitives;

namespace VideoOS.IO.Drivers
{
    internal class VpsMediaStream : MediaStreamBase
    {
        public VpsCameraDeviceDriver ParentDevice;
        private volatile bool isStopping;

        /// <inheritdoc />
        public VpsMediaStream(VpsCameraDeviceDriver parent, StreamHwid streamHwid, string deviceName, string streamName) : base(parent, streamHwid, deviceName, streamName)
        {
            ParentDevice = parent;
            // The shared VpsStream keeps one device name, set by whichever stream is constructed
            // last.
            ParentDevice.ParentHardware.Stream.DeviceName = deviceName;
        }

        /// <inheritdoc />
        public override double SettingsFps { get => GetSettingsFps(ParentDevice.DeviceDefinitionInternal, ParentDevice.DriverSettingsInternal);  }

        /// <inheritdoc />
        public override double KeyframeInterval { get => GetKeyframeInterval(ParentDevice.DeviceDefinitionInternal, ParentDevice.DriverSettingsInternal);  }

        /// <inheritdoc />
        public override void StartFeed()
        {
            ParentDevice.ParentHardware.Stream.StartVpsLiveStream(-1, ParentDevice.DataPipe);
            // Clears the pipe's stopping flag after the live stream has started, so PutData again
            // waits briefly for each buffer to be taken.
            ParentDevice.DataPipe.ResetStoppingStatus();
            base.StartFeed();
        }

        /// <inheritdoc />
        public override void StopFeed()
        {
            base.StopFeed();
            ParentDevice.ParentHardware.Stream.StopVpsLiveStream(-1);
            base.SetState(Common.Integration.Drivers.StreamState.Idle);
        }

        /// <inheritdoc />
        protected override ReadOnlySharedBuffer GetNextFrameInternal()
        {
            ReadOnlySharedBuffer result = null;
            try
            {
                // An exception posted to the pipe through PutException is rethrown here and
                // reported as the Error state, with no frame returned.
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
                // A null result means either a timeout or a wake-up from ReleaseFrameThread. Only
                // the wake-up reports Idle; a plain timeout keeps Started.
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
            // The flag is set before unblocking, so the woken pull already sees it.
            // UnblockTakeData also drops any pending exception.
            isStopping = true;
            ParentDevice.DataPipe.UnblockTakeData();
        }

        /// <inheritdoc />
        public override void FlushStream(bool waitForData)
        {
        }
    }
}
