/*
 * Collects the live status of cameras and recording servers from each recorder's status web
 * service and turns it into model objects. GetDeviceStatus groups the device overviews by recorder
 * web server URI. It opens one proxy per recorder, makes a statistics call and a current-status
 * call, and merges both with the overview data. A recorder with no token or URI, or whose calls
 * throw, has all its devices marked Unknown, and a final pass adds an Unknown entry for any input
 * device still missing. GetRecorderStatus separately reads one recorder's attach and connection
 * state and refreshes the app pool token when the service answers "Token invalid".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Business.Managers;
using VideoOS.Reporting.Web.Plugin.Live;
using VideoOS.Reporting.Web.Plugin.Settings;
using VideoOS.RecorderWebservice.Shared.Status2;
using Unit = VideoOS.Reporting.Web.Plugin.Live.Unit;
using System.Globalization;


namespace VideoOS.Reporting.Web.Plugin.Communication
{
    /// <summary>
    /// Status data access class
    /// </summary>
    internal static class RecorderStatusService
    {
        #region utility methods

        /// <summary>
        /// Get device status
        /// </summary>
        public static List<DeviceStatus> GetDeviceStatus(string token, DeviceOverview[] deviceOverviewList, IServiceLogger serviceLogger)
        {
            // Keyed by recorder web server URI, then by device id. A device id repeated under the
            // same URI makes Add throw before any service call is made.
            var recorderDeviceDic = new Dictionary<string, Dictionary<Guid, DeviceOverview>>();

            //prepare data
            foreach (DeviceOverview info in deviceOverviewList)
            {
                if (!recorderDeviceDic.ContainsKey(info.RecorderWebserverUri))
                {
                    recorderDeviceDic.Add(info.RecorderWebserverUri, new Dictionary<Guid, DeviceOverview>());
                }
                recorderDeviceDic[info.RecorderWebserverUri].Add(info.DeviceId, info);
            }

            //get status for recorders in dictionary
            var deviceStatusDic = new Dictionary<Guid, DeviceStatus>();
            // Declared outside the loop so the catch block can reach the proxy that was assigned
            // for the current recorder.
            IRecorderStatusService2 recorderService = null;

            // Ordered unit list handed to DataUnitUtility when converting used space.
            var dataUnits = new[] { Unit.Bytes, Unit.KB, Unit.MB, Unit.GB };

            foreach (string recorderUri in recorderDeviceDic.Keys)
            {
                // Without a token or a URI no call is attempted, and every device of this recorder
                // goes straight to Unknown.
                if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(recorderUri))
                {
                    SetUnknownStatus(deviceStatusDic, recorderDeviceDic, recorderUri);
                    continue;
                }
                try
                {
                    recorderService = GetRecorderStatusServiceProxy(recorderUri);
                    // The statistics call and the status call receive the same device id set for
                    // this recorder.
                    var stat = recorderService.GetVideoDeviceStatistics(token, recorderDeviceDic[recorderUri].Keys.ToArray());
                    var statDic = new Dictionary<Guid, VideoDeviceStatistics>();
                    foreach (var s in stat)
                    {
                        // A device id returned twice makes Add throw, which lands in the catch and
                        // marks the whole recorder Unknown.
                        statDic.Add(s.DeviceId, s);
                    }

                    var recorderStatus = recorderService.GetCurrentDeviceStatus(token, recorderDeviceDic[recorderUri].Keys.ToArray());

                    foreach (var camStatus in recorderStatus.CameraDeviceStatusArray)
                    {
                        // Each camera status is joined to its overview by device id. An id that
                        // was not requested makes the indexer throw KeyNotFoundException, which
                        // sends the recorder to the catch.
                        var eachStatus = new DeviceStatus(camStatus.DeviceId)
                        {
                            DeviceName = recorderDeviceDic[recorderUri][camStatus.DeviceId].DeviceName,
                            DeviceHostName = recorderDeviceDic[recorderUri][camStatus.DeviceId].DeviceHostName,
                            RecordingServerName = recorderDeviceDic[recorderUri][camStatus.DeviceId].RecordingServerName,
                            RecordingStorageName = recorderDeviceDic[recorderUri][camStatus.DeviceId].RecordingStorageName,
                            DataCollectorId = recorderDeviceDic[recorderUri][camStatus.DeviceId].DataCollectorId,
                            RecorderId = recorderDeviceDic[recorderUri][camStatus.DeviceId].RecorderId,
                            Enabled = camStatus.Enabled,
                            ErrorState = GetErrorState(camStatus),
                            DbMoveInProgress = camStatus.DbMoveInProgress,
                            DbRepairInProgress = camStatus.DbRepairInProgress,
                            Motion = camStatus.Motion,
                            Recording = camStatus.Recording,
                            Started = camStatus.Started,
                        };
                        //device Statistics
                        VideoDeviceStatistics statistics = null;
                        // A device with no statistics entry still gets its flags and error state,
                        // but size, rate, fps and format keep their DeviceStatus defaults.
                        if (statDic.TryGetValue(camStatus.DeviceId, out statistics))
                        {
                            // The result is a tuple of scaled value and unit. The raw byte count
                            // is kept separately for exact use.
                            var calculatedValue = DataUnitUtility.GetCalculatedUnit(statistics.UsedSpaceInBytes, dataUnits, 999f, 1024ul);
                            eachStatus.UsedSpace = calculatedValue.Item1;
                            eachStatus.UsedSpaceUnit = calculatedValue.Item2;
                            eachStatus.UsedSpaceInBytesRaw = statistics.UsedSpaceInBytes;
                            ulong bps = 0;

                            double fps = 0;
                            double recordedFps = 0;
                            var format = VideoFormat.VideoFormatUnknown;
                            var recordedFormat = VideoFormat.VideoFormatUnknown;

                            // The bit rate sums every stream. Fps and format come from the stream
                            // flagged as live default and from the stream flagged as recording,
                            // and one stream can be both. If several streams carry a flag, the
                            // last one wins. If none does, the values stay 0 and Unknown.
                            foreach (var videoStreamStatistics in statistics.VideoStreamStatisticsArray)
                            {
                                var eachFormat = VideoFormat.VideoFormatUnknown;
                                // The match is exact and case-sensitive, so any other string, such
                                // as "h264", stays VideoFormatUnknown.
                                switch (videoStreamStatistics.VideoFormat)
                                {
                                    case "JPEG":
                                        eachFormat = VideoFormat.VideoFormatJpeg;
                                        break;
                                    case "MPEG":
                                        eachFormat = VideoFormat.VideoFormatMpeg;
                                        break;
                                    case "MPEG4":
                                        eachFormat = VideoFormat.VideoFormatMpeg4;
                                        break;
                                    case "VC1":
                                        eachFormat = VideoFormat.VideoFormatVC1;
                                        break;
                                    case "H263":
                                        eachFormat = VideoFormat.VideoFormatH263;
                                        break;
                                    case "H264":
                                        eachFormat = VideoFormat.VideoFormatH264;
                                        break;
                                    case "H265":
                                        eachFormat = VideoFormat.VideoFormatH265;
                                        break;
                                }

                                bps += videoStreamStatistics.BPS;

                                if (videoStreamStatistics.LiveStreamDefault)
                                {
                                    fps = videoStreamStatistics.FPS;
                                    format = eachFormat;
                                }
                                if (videoStreamStatistics.RecordingStream)
                                {
                                    recordedFps = videoStreamStatistics.FPS;
                                    recordedFormat = eachFormat;
                                }
                            }

                            // Rate, fps and format are set only when the device is enabled,
                            // started and in the OK state. Otherwise they keep their defaults.
                            if (eachStatus.ErrorState == ErrorState.StatusOk && eachStatus.Enabled && eachStatus.Started)
                            {
                                // Integer division truncates. For example, 1,500,000 bps summed
                                // over the streams gives 1,500,000 / 1024 = 1464.
                                eachStatus.KbpsValue = (bps / 1024); //server returns bits, convert to Kb
                                eachStatus.DefaultLiveStreamFormat = format;
                                eachStatus.DefaultLiveStreamFpsValue = fps;
                                eachStatus.RecordingStreamFormat = recordedFormat;
                                eachStatus.RecordingStreamFpsValue = recordedFps;
                            }
                        }
                        // Add throws if the status array repeats a device id. That falls into the
                        // catch, and the recorder's devices are set to Unknown.
                        deviceStatusDic.Add(eachStatus.DeviceId, eachStatus);
                    }
                }
                catch (Exception ex)
                {
                    // Indexer assignment overwrites entries already added for this recorder, so a
                    // failure partway through the loop leaves every device of that recorder
                    // Unknown rather than a mix.
                    SetUnknownStatus(deviceStatusDic, recorderDeviceDic, recorderUri);
                    // The proxy held in the variable is aborted, and the loop continues with the
                    // next recorder, so one failing recorder does not stop the others.
                    recorderService?.Abort();

                    serviceLogger.LogToServerLog(ex, "", LogType.Error);
                }
            }

            //add the recorders or devices that couldn't get status
            foreach (var devInfo in deviceOverviewList)
            {
                // Devices that the recorder left out of its status array are still missing at this
                // point. The returned list follows dictionary enumeration, not the input order.
                if (!deviceStatusDic.ContainsKey(devInfo.DeviceId))
                {
                    deviceStatusDic.Add(devInfo.DeviceId, CreateUnknownStatusElement(devInfo));
                }
            }

            return deviceStatusDic.Values.ToList();
        }

        /// <summary>
        /// The order of the checks sets the priority: disabled beats error, and error beats
        /// stopped. For example, Enabled=true, Error=true, Started=false gives StatusError, not
        /// StatusStopped.
        /// </summary>
        private static ErrorState GetErrorState(CameraDeviceStatus cameraStatus)
        {
            if (!cameraStatus.Enabled)
            {
                return ErrorState.StatusDisabled;
            }

            if (cameraStatus.Error)
            {
                return ErrorState.StatusError;
            }

            if (!cameraStatus.Started)
            {
                return ErrorState.StatusStopped;
            }

            return ErrorState.StatusOk;
        }

        internal static RecorderStatus GetRecorderStatus(string token, string recorderUri, IServiceLogger serviceLogger)
        {
            var recorderStatus = new RecorderStatus();
            // With no token, the status comes back with the RecordingStatus constructor defaults
            // and no call is made.
            if (string.IsNullOrEmpty(token))
            {
                return recorderStatus;
            }
            if (string.IsNullOrEmpty(recorderUri))
            {
                // An empty URI is reported as disconnected and unavailable but not Unknown,
                // because no call could be made.
                recorderStatus.AttachState = RecorderAttachState.NotConnected;
                recorderStatus.ConnectionState = RecorderConnectionState.Disconnected;
                recorderStatus.ServerUnavailable = true;
                recorderStatus.Unknown = false;
                return recorderStatus;
            }
            IRecorderStatusService2 recorderService = null;
            try
            {
                recorderService = GetRecorderStatusServiceProxy(recorderUri);
                var status = recorderService.GetRecorderStatus(token);
                // The service returns enum names as strings. Any value that doesn't parse becomes
                // Unknown. Enum.TryParse also accepts numeric strings.
                if (!Enum.TryParse(status.ConnectionState, out RecorderConnectionState ret))
                {
                    ret = RecorderConnectionState.Unknown;
                }
                if (!Enum.TryParse(status.AttachState, out RecorderAttachState attachState))
                {
                    attachState = RecorderAttachState.Unknown;
                }

                recorderStatus.ConnectionState = ret;
                recorderStatus.AttachState = attachState;
                // Unknown is cleared only on success. On failure it keeps the constructor value,
                // and ServerUnavailable is set.
                recorderStatus.Unknown = false;
            }
            catch (Exception ex)
            {
                recorderService?.Abort();
                recorderStatus.ServerUnavailable = true;

                // Web transport errors are logged as one line with the URI and message. Every
                // other exception is logged whole.
                if (ex is WebException)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, @"GetRecorderStatus for '{0}' failed: {1}", recorderUri, ex.Message);
                    serviceLogger.LogToServerLog(message, LogType.Error);
                }
                else
                {
                    serviceLogger.LogToServerLog(ex, null, LogType.Error);
                    // The match on the message is exact and case-sensitive. The refreshed token
                    // helps only later calls; this call still returns an unavailable status.
                    if (ex is SoapException && ex.Message == @"Token invalid")
                    {
                        // this is an invalid, but valid response from the service that means we need to update our token
                        serviceLogger.LogToServerLog(@"Invalid token response received in GetRecorderStatus(), refreshing token now...", LogType.Information);

                        ServerCommandServiceTokenAndUser.RefreshAppPoolSecurityToken(serviceLogger);
                    }
                }
            }
            return recorderStatus;
        }

        // All devices for this recorder are set to Unknown
        private static Dictionary<Guid, DeviceStatus> CreateUnknownStatus(Dictionary<string, Dictionary<Guid, DeviceOverview>> recorderDeviceDic, string recorderUri)
        {
            // Builds a fresh map of Unknown entries from the overviews registered under this URI.
            // The URI must be a key of recorderDeviceDic, or the indexer throws.
            var dic = new Dictionary<Guid, DeviceStatus>();
            foreach (var deviceId in recorderDeviceDic[recorderUri].Keys)
            {
                var status = CreateUnknownStatusElement(recorderDeviceDic[recorderUri][deviceId]);
                dic.Add(deviceId, status);
            }
            return dic;
        }

        /// <summary>
        /// Uses indexer assignment rather than Add, so it can replace entries the recorder loop
        /// already stored without throwing on duplicates.
        /// </summary>
        private static void SetUnknownStatus(Dictionary<Guid, DeviceStatus> deviceStatusDic, Dictionary<string, Dictionary<Guid, DeviceOverview>> recorderDeviceDic, string recorderUri)
        {
            foreach (var pair in CreateUnknownStatus(recorderDeviceDic, recorderUri))
            {
                deviceStatusDic[pair.Key] = pair.Value;
            }
        }

        private static DeviceStatus CreateUnknownStatusElement(DeviceOverview devInfo)
        {
            // Only the identity and naming fields are copied. Status flags and statistics keep the
            // DeviceStatus defaults, and ErrorState is StatusUnknown.
            return new DeviceStatus(devInfo.DeviceId)
            {
                DeviceName = devInfo.DeviceName,
                DeviceHostName = devInfo.DeviceHostName,
                RecordingServerName = devInfo.RecordingServerName,
                RecordingStorageName = devInfo.RecordingStorageName,
                ErrorState = ErrorState.StatusUnknown,
                RecorderId = devInfo.RecorderId,
                DataCollectorId = devInfo.DataCollectorId,
            };
        }

        /// <summary>
        /// The single place where recorder proxies are created. The proxy appends the status
        /// service path to the given base URL.
        /// </summary>
        private static IRecorderStatusService2 GetRecorderStatusServiceProxy(string webServerUrl)
        {
            return new RecorderStatusServiceProxy(webServerUrl);
        }

        #endregion
    }
}
