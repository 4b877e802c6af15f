/*
 * Tests the live status code against a real HTTP endpoint, and also tests a few helpers that need
 * no network. Recorder() starts a SOAP server on a free loopback port. It answers each request
 * with the body chosen by the request's SOAP action, and RecorderStatusService reads camera status
 * and statistics from it. Log collects what the services write to the server log, so a test can
 * see that an unreachable recorder was logged. The other tests check recorder status when the
 * address, the answer or the token is missing, the token guards in ReportSecurity, and the unit
 * scaling in DataUnitUtility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using VideoOS.Reporting.Web.Plugin.Alarm;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Communication;
using VideoOS.Reporting.Web.Plugin.Live;
using Xunit;

namespace VideoOS.Reporting.Web.Plugin.Tests
{
    public class StatusTests
    {
        private class Log : IServiceLogger
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Keeps only the exception's type name, which is enough to assert that something was
            /// logged.
            /// </summary>
            public void LogToServerLog(Exception ex, string additionalInfo, LogType logType) => Lines.Add(ex.GetType().Name);
            public void LogToServerLog(string logText, LogType logType) => Lines.Add(logText);
            public void InitiateLogger(string serverLogConfigName, string serverLogFolder, string eventSourceName) { }
        }

        /// <summary>
        /// Set as the default namespace on each response element that Recorder() sends.
        /// </summary>
        private const string Ns = "http://videoos.net/2/XProtectCSRecorderStatus2";

        /// <summary>A recorder's status service on a free local port; returns its web server address.</summary>
        private static string Recorder(Func<string, string> body, int calls)
        {
            // Binding to port 0 lets the system choose a free port, and the probe is stopped so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Serves exactly `calls` requests on a background task, then closes the listener.
            Task.Run(() =>
            {
                for (int i = 0; i < calls; i++)
                {
                    var context = listener.GetContext();
                    // The SOAPAction header arrives quoted, and the text after its last slash is
                    // the operation name passed to body, for example GetVideoDeviceStatistics.
                    var action = context.Request.Headers["SOAPAction"].Trim('"');
                    var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                        + body(action.Substring(action.LastIndexOf('/') + 1)) + "</soap:Body></soap:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = bytes.Length;
                    // The length is set and keep-alive is off, so each response ends with its
                    // connection closed.
                    context.Response.KeepAlive = false;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                listener.Close();
            });
            return $"http://127.0.0.1:{port}/";
        }

        private static string CameraStatus(Guid id, bool enabled, bool started, bool error) =>
            $"<CameraDeviceStatus><DeviceId>{id}</DeviceId><Enabled>{(enabled ? "true" : "false")}</Enabled><Started>{(started ? "true" : "false")}</Started><Error>{(error ? "true" : "false")}</Error></CameraDeviceStatus>";

        /// <summary>
        /// Each entry holds two streams: the live default one at 4096 BPS and 25 FPS, and the
        /// recording one at 2048 BPS and 10 FPS.
        /// </summary>
        private static string Statistics(Guid id, long used) =>
            $"<VideoDeviceStatistics><DeviceId>{id}</DeviceId><UsedSpaceInBytes>{used}</UsedSpaceInBytes><VideoStreamStatisticsArray>" +
            "<VideoStreamStatistics><BPS>4096</BPS><FPS>25</FPS><VideoFormat>H264</VideoFormat><LiveStreamDefault>true</LiveStreamDefault><RecordingStream>false</RecordingStream></VideoStreamStatistics>" +
            "<VideoStreamStatistics><BPS>2048</BPS><FPS>10</FPS><VideoFormat>MJPEG</VideoFormat><LiveStreamDefault>false</LiveStreamDefault><RecordingStream>true</RecordingStream></VideoStreamStatistics>" +
            "</VideoStreamStatisticsArray></VideoDeviceStatistics>";

        [Fact]
        public void Camera_statuses_come_from_each_recorder_and_unreachable_recorders_leave_theirs_unknown()
        {
            Guid ok = Guid.NewGuid(), failing = Guid.NewGuid(), disabled = Guid.NewGuid(), elsewhere = Guid.NewGuid();
            // Two requests are served, one for statistics and one for current status. The status
            // array marks the failing camera in error and the disabled camera as disabled and in
            // error, and has no entry for the fourth camera.
            var uri = Recorder(action => action == "GetVideoDeviceStatistics"
                ? $"<GetVideoDeviceStatisticsResponse xmlns=\"{Ns}\"><GetVideoDeviceStatisticsResult>{Statistics(ok, 1536)}{Statistics(failing, 2048)}</GetVideoDeviceStatisticsResult></GetVideoDeviceStatisticsResponse>"
                : $"<GetCurrentDeviceStatusResponse xmlns=\"{Ns}\"><GetCurrentDeviceStatusResult><CameraDeviceStatusArray>{CameraStatus(ok, true, true, false)}{CameraStatus(failing, true, true, true)}{CameraStatus(disabled, false, false, true)}</CameraDeviceStatusArray></GetCurrentDeviceStatusResult></GetCurrentDeviceStatusResponse>", 2);
            DeviceOverview Camera(Guid id, string recorder) => new DeviceOverview { DeviceId = id, DeviceName = id == ok ? "Door" : "Other", RecorderWebserverUri = recorder };
            var log = new Log();

            // The fourth camera names a recorder address where nothing answers, so its status can
            // only come back unknown.
            var result = RecorderStatusService.GetDeviceStatus("token", new[] { Camera(ok, uri), Camera(failing, uri), Camera(disabled, uri), Camera(elsewhere, "http://127.0.0.1:1/") }, log)
                .ToDictionary(s => s.DeviceId);

            // 1536 bytes are expected as 1.5 KB, and 6 Kbps matches the two streams' BPS, 4096
            // plus 2048, divided by 1024.
            Assert.Equal((ErrorState.StatusOk, "Door", 1.5f, Unit.KB, 1536L, 6d), (result[ok].ErrorState, result[ok].DeviceName, result[ok].UsedSpace, result[ok].UsedSpaceUnit, result[ok].UsedSpaceInBytesRaw, result[ok].KbpsValue));
            Assert.Equal((ErrorState.StatusOk, 6d, VideoFormat.VideoFormatH264, 25d, VideoFormat.VideoFormatUnknown, 10d),
                (result[ok].ErrorState, result[ok].KbpsValue, result[ok].DefaultLiveStreamFormat, result[ok].DefaultLiveStreamFpsValue, result[ok].RecordingStreamFormat, result[ok].RecordingStreamFpsValue));
            // A camera in error is expected with zero rates and unknown formats, even though
            // statistics were sent for it.
            Assert.Equal((ErrorState.StatusError, 0d, VideoFormat.VideoFormatUnknown, 0d, VideoFormat.VideoFormatUnknown, 0d),
                (result[failing].ErrorState, result[failing].KbpsValue, result[failing].DefaultLiveStreamFormat, result[failing].DefaultLiveStreamFpsValue, result[failing].RecordingStreamFormat, result[failing].RecordingStreamFpsValue));
            // Disabled is expected to win over the error flag carried by the same entry.
            Assert.Equal(ErrorState.StatusDisabled, result[disabled].ErrorState);
            Assert.Equal(ErrorState.StatusUnknown, result[elsewhere].ErrorState);
            Assert.NotEmpty(log.Lines);
        }

        [Fact]
        public void A_recorder_without_address_or_answer_is_reported_unavailable()
        {
            var noAddress = RecorderStatusService.GetRecorderStatus("token", "", new Log());
            var noAnswer = RecorderStatusService.GetRecorderStatus("token", "http://127.0.0.1:1/", new Log());
            var noToken = RecorderStatusService.GetRecorderStatus("", "http://127.0.0.1:1/", new Log());

            // An empty address gives unavailable but not unknown, with the Disconnected and
            // NotConnected states.
            Assert.Equal((true, false, RecorderConnectionState.Disconnected, RecorderAttachState.NotConnected), (noAddress.ServerUnavailable, noAddress.Unknown, noAddress.ConnectionState, noAddress.AttachState));
            Assert.Equal((true, true), (noAnswer.ServerUnavailable, noAnswer.Unknown));
            // With no token the result is unknown but not unavailable, even though the address is
            // as unreachable as the one above.
            Assert.Equal((false, true), (noToken.ServerUnavailable, noToken.Unknown));
        }

        [Fact]
        public void A_failover_server_that_does_not_answer_is_reported_unavailable()
        {
            var status = ServerStatusProvider.GetFailoverStatus(Guid.NewGuid(), "127.0.0.1", new Log());

            Assert.True(status.ServerUnavailable);
        }

        [Fact]
        public void A_report_request_without_token_is_refused_before_any_call()
        {
            Assert.Throws<InvalidParameterException>(() => ReportSecurity.AuthenticateToken("", new Log()));
            // AuthorizedToRead rejects a null first argument with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ReportSecurity.AuthorizedToRead(null, "SystemMonitor", "Read", "SystemDefined"));
        }

        [Fact]
        public void Live_values_are_scaled_into_the_first_unit_that_keeps_them_small()
        {
            // 1536 is above the limit 999, so it is divided by 1024 once to give 1.5, which fits,
            // so the unit is KB.
            Assert.Equal((1.5f, Unit.KB), DataUnitUtility.GetCalculatedUnit(1536L, new[] { Unit.Bytes, Unit.KB, Unit.MB }, 999L, 1024L).ToValueTuple());
            // With ulong values the division drops the fraction, 1536 / 1024 = 1, and KB is the
            // last unit offered.
            Assert.Equal((1f, Unit.KB), DataUnitUtility.GetCalculatedUnit(1536UL, new[] { Unit.Bytes, Unit.KB }, 999f, 1024UL).ToValueTuple());
            // 5e9 / 1024 / 1024 is about 4768, still above 999, but MB is the last unit in the
            // list, so scaling stops there.
            Assert.Equal(Unit.MB, DataUnitUtility.GetCalculatedUnit(5e9, new[] { Unit.Bytes, Unit.KB, Unit.MB }, 999f, 1024d).Item2);
            // A null unit list throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => DataUnitUtility.GetCalculatedUnit(1f, null, 1f, 1f));
        }
    }
}
