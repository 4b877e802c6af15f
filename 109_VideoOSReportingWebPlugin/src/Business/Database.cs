using System;
using System.Collections.Generic;
using Model = VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.DataAccess;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    /// <summary>
    /// Each method creates its own data-access component and disposes it before returning, so no
    /// component is shared between calls.
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// Retrieves the memory available on the recording server
        /// </summary>
        public static int GetMaxPhysicalMemory(int dataCollectorId)
        {
            using (PerformanceCounterComponent performanceCounterComponent = new PerformanceCounterComponent())
            {
                return performanceCounterComponent.GetMaxPhysicalMemory(dataCollectorId);
            }
        }

        /// <summary>
        /// Returns server overview for the report.
        /// </summary>
        public static Model.ServerOverview ServerOverview(Guid serverId)
        {
            using (ServerOverviewComponent serverOverviewComponent = new ServerOverviewComponent())
            {
                return serverOverviewComponent.GetServerOverview(serverId);
            }
        }

        /// <summary>
        /// Returns recorder overview for the report.
        /// </summary>
        public static Model.RecorderOverview RecorderOverview(Guid recorderId)
        {
            using (RecorderOverviewComponent recorderOverviewComponent = new RecorderOverviewComponent())
            {
                return recorderOverviewComponent.GetRecorderOverview(recorderId);
            }
        }

        /// <summary>
        /// Returns disk overview for the report.
        /// </summary>
        public static Model.DiskOverview[] DiskOverview(Guid recorderId)
        {
            using (RecorderOverviewComponent recorderOverviewComponent = new RecorderOverviewComponent())
            {
                return recorderOverviewComponent.GetDiskOverview(recorderId);
            }
        }

        /// <summary>
        /// Returns adapter overview for the report.
        /// </summary>
        public static Model.AdapterOverview[] AdapterOverview(Guid recorderId)
        {
            using (RecorderOverviewComponent recorderOverviewComponent = new RecorderOverviewComponent())
            {
                return recorderOverviewComponent.GetAdapterOverview(recorderId);
            }
        }

        /// <summary>
        /// Returns storage overview for the report.
        /// </summary>
        public static Model.StorageOverview[] StorageOverview(Guid recorderId)
        {
            using (RecorderOverviewComponent recorderOverviewComponent = new RecorderOverviewComponent())
            {
                return recorderOverviewComponent.GetStorageOverview(recorderId);
            }
        }
        
        /// <summary>
        /// Returns the system history data (both CPU usage and memory usage) for a server.
        /// </summary>
        public static Model.HistoryData[] GetHistoryData(Model.Timescale timescale, int instanceId, int offsetMinutes)
        {
            using (PerformanceCounterComponent performanceCounterComponent = new PerformanceCounterComponent())
            {
                return performanceCounterComponent.GetHistoryData(timescale, instanceId, offsetMinutes);
            }
        }

        /// <summary>
        /// Returns the disk history data.
        /// </summary>
        /// <param name="timescale">Timescale.</param>
        /// <param name="driveName">Name of the disk drive.</param>
        /// <param name="recorderId">ID of recording server the disk drive belongs to.</param>
        /// <param name="offsetMinutes">Timezone offset in minutes.</param>
        /// <param name="maxValue">Disk size in bytes.</param>
        /// <returns>Returns disk history</returns>
        public static Model.DiskHistoryData[] GetDiskHistoryData(Model.Timescale timescale, string driveName, Guid recorderId, int offsetMinutes, long maxValue)
        {
            using (PerformanceCounterComponent performanceCounterComponent = new PerformanceCounterComponent())
            {
                return performanceCounterComponent.GetDiskHistoryData(timescale, driveName, recorderId, offsetMinutes, maxValue);
            }
        }

        /// <summary>
        /// Returns list of recorder names where a dynamic part of the name is exchanged with the duplicate name.
        /// </summary>
        /// <param name="recorderIds">Recorder ids.</param>
        /// <returns>Recorder names array.</returns>
        public static Model.RecorderName[] QueryRecorderNames(IEnumerable<Guid> recorderIds)
        {
            using (RecorderOverviewComponent recorderOverview = new RecorderOverviewComponent())
            {
                return recorderOverview.QueryRecorderNames(recorderIds);
            }
        }

        internal static string GetRecordingServerWebAddress(Guid recorderId)
        {
            using (RecorderOverviewComponent recorderOverviewComponent = new RecorderOverviewComponent())
            {
                return recorderOverviewComponent.GetRecordingServerWebAddress(recorderId);
            }
        }

        /// <summary>
        /// Looks up devices by recorder, while the next method looks them up by group; both return
        /// the same overview type.
        /// </summary>
        internal static Model.DeviceOverview[] GetDeviceOverviewByRecorderId(Guid recorderId)
        {
            using (DeviceOverviewComponent deviceOverviewComponent = new DeviceOverviewComponent())
            {
                return deviceOverviewComponent.GetDeviceOverviewByRecorder(recorderId);
            }
        }

        internal static Model.DeviceOverview[] GetDeviceOverviewByGroupId(Guid groupId)
        {
            using (DeviceOverviewComponent deviceOverviewComponent = new DeviceOverviewComponent())
            {
                return deviceOverviewComponent.GetDeviceOverviewByGroup(groupId);
            }
        }

        public static Model.DeviceOverview[] GetDeviceOverview(Guid deviceId)
        {
            using (DeviceOverviewComponent deviceOverviewComponent = new DeviceOverviewComponent())
            {
                return deviceOverviewComponent.GetDeviceOverview(deviceId);
            }
        }

        public static Model.DeviceInstancesOverview GetDeviceInstancesOverview(Guid deviceId)
        {
            using (DeviceOverviewComponent deviceOverviewComponent = new DeviceOverviewComponent())
            {
                return deviceOverviewComponent.GetDeviceInstancesOverview(deviceId);
            }
        }

        /// <summary>
        /// Incidents are looked up by the failover server's id and limited to the chosen timescale.
        /// </summary>
        public static Model.FailoverIncident[] GetFailoverIncidents(Guid failoverServerId, Model.Timescale timescale)
        {
            using (FailoverIncidenceComponent failoverIncidenceComponent = new FailoverIncidenceComponent())
            {
                return failoverIncidenceComponent.GetFailoverIncidentsByFailoverServer(failoverServerId, timescale);
            }
        }
    }
}
