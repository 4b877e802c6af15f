/*
 * Carries the current state of one device for display: error state, several flags, bitrate and
 * frame rates with video formats, and used space as a value with unit plus raw bytes. Only
 * DeviceId is fixed; every other property is set after construction.
 */
using System;
using VideoOS.Reporting.Web.Plugin.Live;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    public class DeviceStatus
    {
        // public
        public Guid DeviceId { get; private set; }
        public string DeviceName { get; set; }
        public string RecordingStorageName { get; set; }
        public string RecordingServerName { get; set; }
        public ErrorState ErrorState { get; set; }
        public bool Recording { get; set; }
        public bool Motion { get; set; }

        // internal
        public bool Started { get; set; }
        public bool Enabled { get; set; }
        public bool DbRepairInProgress { get; set; }
        public bool DbMoveInProgress { get; set; }

        // Displayed values
        public double KbpsValue { get; set; }
        public double DefaultLiveStreamFpsValue { get; set; }
        public double RecordingStreamFpsValue { get; set; }

        public VideoFormat DefaultLiveStreamFormat { get; set; }
        public VideoFormat RecordingStreamFormat { get; set; }
        public float UsedSpace { get; set; }
        public Unit UsedSpaceUnit { get; set; }
        public long UsedSpaceInBytesRaw { get; set; }

        public string DeviceHostName { get; set; }
        public Guid RecorderId { get; set; }
        public int DataCollectorId { get; set; }

        /// <summary>
        /// This is the only constructor and it requires the id, because DeviceId has a private
        /// setter and is assigned nowhere else. Other properties start at their defaults.
        /// </summary>
        public DeviceStatus(Guid deviceId)
        {
            DeviceId = deviceId;
        }
    }
}
