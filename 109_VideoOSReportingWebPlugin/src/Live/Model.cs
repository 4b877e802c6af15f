using System;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication;

namespace VideoOS.Reporting.Web.Plugin.Live
{
    /// <summary>
    /// Wraps performance counter samples into LiveResult values with a display unit and a
    /// percentage for gauges.
    /// </summary>
    public static class LiveDataProvider
    {
        /// <summary>
        /// Returns the live data for CPU 
        /// </summary>
        /// <param name="hostName">Name of the host</param>
        public static ILiveResult GetLiveCpu(string hostName)
        {
            // Public overloads use the shared ServiceLogger; the internal overloads take the
            // logger as a parameter.
            return GetLiveCpu(hostName, ServiceLogger.Instance);
        }

        /// <summary>
        /// Returns the live data for CPU
        /// </summary>
        internal static ILiveResult GetLiveCpu(string hostName, IServiceLogger serviceLogger)
        {
            // The "_Total" instance sums all processors, so the value is already a 0–100
            // percentage, and 100 is passed as the maximum.
            var result = VideoOS.Reporting.Web.Plugin.Business.LiveData.GetPerformanceCounterSample(hostName,
                "Processor", "% Processor Time", "_Total", 100, serviceLogger);

            var r = new LiveResult();
            r.DisplayUnit = Unit.Percent;
            // Error is copied independently of Empty, so a result can be flagged as an error and
            // still get its value filled in when the sample is not empty.
            if (result.Error)
                r.Error = true;
            // On an empty sample DisplayValue and ValueInPercent stay 0 and the unit becomes
            // Unknown.
            if (result.Empty)
                r.DisplayUnit = Unit.Unknown;
            else
            {
                r.DisplayValue = result.Value;
                // The cast truncates, e.g. 37.8 becomes 37.
                r.ValueInPercent =  (int) result.Value;
            }

            return r;
        }


        /// <summary>
        /// Returns the live data for Memory 
        /// </summary>
        /// <param name="hostName">Name of the host</param>
        /// <param name="maxValue">The maximum result we will get from GetPerformanceCounterSample(), in MB</param>
        public static ILiveResult GetLiveMemory(string hostName, int maxValue)
        {
            return GetLiveMemory(hostName, maxValue, ServiceLogger.Instance);
        }

        /// <summary>
        /// Returns the live data for Memory 
        /// </summary>
        internal static ILiveResult GetLiveMemory(string hostName, int maxValue, IServiceLogger serviceLogger)
        {
            // "Available MBytes" reports free memory in MB; the Memory category has no instances,
            // hence the empty instance name.
            var result = VideoOS.Reporting.Web.Plugin.Business.LiveData.GetPerformanceCounterSample(hostName,
                "Memory", "Available MBytes", "", 100, serviceLogger);

            var r = new LiveResult();
            if (result.Error)
                r.Error = true;
            if (result.Empty)
                r.DisplayUnit = Unit.Unknown;
            else
            {
                // Values under 1024 MB are shown in MB, larger ones in GB, e.g. 3072 MB is shown
                // as 3 GB.
                if (result.Value < 1024)
                {
                    r.DisplayValue = result.Value;
                    r.DisplayUnit = Unit.MB;
                }

                else
                {
                    r.DisplayValue = result.Value / 1024;
                    r.DisplayUnit = Unit.GB;
                }
                // Free memory as a percentage of maxValue, which is in MB, e.g. 2048 of 8192 gives
                // 25.
                r.ValueInPercent = (result.Value * 100) / (maxValue);
            }
            return r;
        }


        /// <summary>
        /// Returns the live data for Disk Read speed
        /// </summary>
        public static ILiveResult GetDiskReadSpeed(string hostName, string instanceName)
        {
            return GetDiskReadSpeed(hostName, instanceName, ServiceLogger.Instance);
        }

        /// <summary>
        /// Returns the live data for Disk Read speed
        /// </summary>
        internal static ILiveResult GetDiskReadSpeed(string hostName, string instanceName, IServiceLogger serviceLogger)
        {
            // The maximum passed is 20971520 bytes, which is 20 MB per second.
            var result = VideoOS.Reporting.Web.Plugin.Business.LiveData.GetPerformanceCounterSample(hostName,
                "LogicalDisk", "Disk Read Bytes/sec", instanceName, 20971520, serviceLogger);

            var r = new LiveResult();
            if (result.Error)
                r.Error = true;
            if (result.Empty)
                r.DisplayUnit = Unit.Unknown;
            else
            {
                // Divides by 1024 while the value is above 1024, e.g. 3145728 B/s becomes 3 MB/s;
                // GB/s is the last unit, so larger values stay in GB/s.
                Tuple<float, Unit> calculatedValue = DataUnitUtility.GetCalculatedUnit(result.Value,
                    new[] { Unit.BytesSec, Unit.KBSec, Unit.MBSec, Unit.GBSec }, 1024, 1024);

                r.DisplayValue = calculatedValue.Item1;
                r.DisplayUnit = calculatedValue.Item2;

                // A MaxValue of zero or less gives 0 percent instead of dividing by it.
                if (result.MaxValue > 0)
                {
                    r.ValueInPercent = (result.Value * 100) / result.MaxValue;
                }
                else
                {
                    r.ValueInPercent = 0;
                }

                // The percentage is capped at 100 because the measured rate can exceed MaxValue.
                if (r.ValueInPercent > 100)
                    r.ValueInPercent = 100;
            }
            return r;
        }

        /// <summary>
        /// Returns the live data for Disk Write speed
        /// </summary>
        public static ILiveResult GetDiskWriteSpeed(string hostName, string instanceName)
        {
            return GetDiskWriteSpeed(hostName, instanceName, ServiceLogger.Instance);
        }

        internal static ILiveResult GetDiskWriteSpeed(string hostName, string instanceName, IServiceLogger serviceLogger)
        {
            var result = VideoOS.Reporting.Web.Plugin.Business.LiveData.GetPerformanceCounterSample(hostName,
                "LogicalDisk", "Disk Write Bytes/sec", instanceName, 20971520, serviceLogger);

            var r = new LiveResult();
            if (result.Error)
                r.Error = true;
            if (result.Empty)
                r.DisplayUnit = Unit.Unknown;
            else
            {
                // Uses the same 1024-based scaling as the read speed.
                Tuple<float, Unit> calculatedValue = DataUnitUtility.GetCalculatedUnit(result.Value,
                    new[] { Unit.BytesSec, Unit.KBSec, Unit.MBSec, Unit.GBSec }, 1024, 1024);

                r.DisplayValue = calculatedValue.Item1;
                r.DisplayUnit = calculatedValue.Item2;
                r.ValueInPercent = (result.Value * 100) / result.MaxValue;

                if (r.ValueInPercent > 100)
                    r.ValueInPercent = 100;
            }
            return r;

        }

        /// <summary>
        /// Get the data for all Adapters
        /// </summary>
        /// <param name="recorderId">Resource Id of the recording Server in the Reporting</param>
        /// <param name="hostName">Rerconding Server hostname</param>
        public static VideoOS.Reporting.Web.Plugin.Business.LiveDataAdapterResult[] GetAdaptersLiveData(Guid recorderId, string hostName)
        {
            return GetAdaptersLiveData(recorderId, hostName, ServiceLogger.Instance);
        }

        internal static VideoOS.Reporting.Web.Plugin.Business.LiveDataAdapterResult[] GetAdaptersLiveData(Guid recorderId, string hostName,
            IServiceLogger serviceLogger)
        {
            return VideoOS.Reporting.Web.Plugin.Business.LiveAdapterData.GetAdaptersLiveData(recorderId,
                hostName, serviceLogger);
        }
    }

    /// <summary>
    /// A single live reading as shown to the user; Error and an Unknown unit mark readings without
    /// valid data.
    /// </summary>
    public class LiveResult : ILiveResult
    {
        /// <summary>
        /// The display unit
        /// </summary>
        public Unit DisplayUnit { get; set; }

        /// <summary>
        /// The display value, intended output
        /// </summary>
        public float DisplayValue { get; set; }

        /// <summary>
        /// When display values are adjusted for a maximum value, this contain the value of actual value (for example: to show x % where the maximun value is not 100.
        /// </summary>
        public float ValueInPercent { get; set; }

        /// <summary>
        /// An error was encountered for a value and no valid data was returned.
        /// </summary>
        public bool Error { get; set; }
    }

    /// <summary>
    /// This is the status of the XProtect System 
    /// </summary>
    public static class LiveStatusProvider
    {
        /// <summary>
        /// returns the status of the recorder
        /// </summary>
        public static VideoOS.Reporting.Web.Plugin.Business.Model.RecorderStatus GetRecorderStatus(Guid recorderId)
        {
            return VideoOS.Reporting.Web.Plugin.Business.ServerStatusProvider.GetRecorderStatus(recorderId,
                ServiceLogger.Instance);
        }

        /// <summary>
        ///  returns the status of the failoverserver
        /// </summary>
        public static VideoOS.Reporting.Web.Plugin.Business.Model.FailoverStatus GetFailoverStatus(Guid serverId,
            string hostName)
        {
            return VideoOS.Reporting.Web.Plugin.Business.ServerStatusProvider.GetFailoverStatus(serverId, hostName,
                ServiceLogger.Instance);
        }

        /// <summary>
        /// returns the status of a recorder 
        /// </summary>
        public static VideoOS.Reporting.Web.Plugin.Business.Model.DeviceStatusResult GetDeviceStatusByRecorder(
            Guid recorderId)
        {
            return VideoOS.Reporting.Web.Plugin.Business.DeviceStatusProvider.GetDeviceStatusByRecorderId(recorderId,
                ServiceLogger.Instance);
        }

        public static VideoOS.Reporting.Web.Plugin.Business.Model.DeviceStatusResult GetDeviceStatusByCameraGroup(
               Guid cameraGroupId)
        {
            return VideoOS.Reporting.Web.Plugin.Business.DeviceStatusProvider.GetDeviceStatusByCameraGroupId(cameraGroupId,
                ServiceLogger.Instance);
        }

        public static VideoOS.Reporting.Web.Plugin.Business.Model.DeviceStatusResult GetDeviceStatusByCamera(
            Guid cameraId)
        {
            return VideoOS.Reporting.Web.Plugin.Business.DeviceStatusProvider.GetDeviceStatusByCameraId(cameraId,
                ServiceLogger.Instance);
        }
    }
}
