/*
 * Runs the RecorderStatusService2 SOAP client against a local HTTP server that answers each call
 * with a canned body. It checks that recorder state, device status and video statistics parse into
 * the client's types, and that a SOAP fault reaches the caller as a SoapException. Serve starts
 * the server on a free port and returns the endpoint URL; each test passes the number of requests
 * it will make, after which the server closes.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using VideoOS.RecorderWebservice.Shared.Status2;
using Xunit;

namespace VideoOS.RecorderWebservice.Shared.Tests
{
    public class RecorderStatusService2Tests
    {
        /// <summary>
        /// The namespace the response elements must carry for the client to map them.
        /// </summary>
        private const string Ns = "http://videoos.net/2/XProtectCSRecorderStatus2";

        /// <summary>A recorder status service on a free local port: answers each SOAP action with the given body.</summary>
        private static string Serve(Func<string, string> body, int calls)
        {
            // Port 0 lets the system pick a free port; the probe stops at once so HttpListener can
            // take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(() =>
            {
                for (int i = 0; i < calls; i++)
                {
                    var context = listener.GetContext();
                    // The header comes in quotes with the namespace before the last slash; the
                    // part after that slash is the method name passed to body.
                    var action = context.Request.Headers["SOAPAction"].Trim('"');
                    var answer = body(action.Substring(action.LastIndexOf('/') + 1));
                    // A fault body is sent with status 500, as SOAP 1.1 over HTTP expects for
                    // faults.
                    context.Response.StatusCode = answer.Contains("soap:Fault") ? 500 : 200;
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    // The answer is wrapped in a SOAP envelope, so callers of Serve write only the
                    // response element.
                    var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + answer + "</soap:Body></soap:Envelope>");
                    context.Response.ContentLength64 = bytes.Length;
                    // Each response closes its connection, so every call arrives as a new request.
                    context.Response.KeepAlive = false;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                listener.Close();
            });
            return $"http://127.0.0.1:{port}/RecorderStatusService/RecorderStatusService2.asmx";
        }

        [Fact]
        public void Recorder_state_device_status_and_video_statistics_are_read_from_the_service()
        {
            var camera = Guid.NewGuid();
            var url = Serve(action =>
            {
                switch (action)
                {
                    case "GetRecorderStatus":
                        return $"<GetRecorderStatusResponse xmlns=\"{Ns}\"><GetRecorderStatusResult><AttachState>Attached</AttachState><ConnectionState>Connected</ConnectionState></GetRecorderStatusResult></GetRecorderStatusResponse>";
                    case "GetCurrentDeviceStatus":
                        return $"<GetCurrentDeviceStatusResponse xmlns=\"{Ns}\"><GetCurrentDeviceStatusResult><CameraDeviceStatusArray><CameraDeviceStatus><DeviceId>{camera}</DeviceId><Enabled>true</Enabled><Started>true</Started><Recording>true</Recording></CameraDeviceStatus></CameraDeviceStatusArray></GetCurrentDeviceStatusResult></GetCurrentDeviceStatusResponse>";
                    // Any other action, here GetVideoDeviceStatistics, gets the statistics reply.
                    default:
                        return $"<GetVideoDeviceStatisticsResponse xmlns=\"{Ns}\"><GetVideoDeviceStatisticsResult><VideoDeviceStatistics><DeviceId>{camera}</DeviceId><UsedSpaceInBytes>1536</UsedSpaceInBytes><VideoStreamStatisticsArray><VideoStreamStatistics><BPS>2048</BPS><FPS>12.5</FPS><VideoFormat>H264</VideoFormat><LiveStreamDefault>true</LiveStreamDefault><RecordingStream>false</RecordingStream></VideoStreamStatistics></VideoStreamStatisticsArray></VideoDeviceStatistics></GetVideoDeviceStatisticsResult></GetVideoDeviceStatisticsResponse>";
                }
            }, 3);
            using (var service = new RecorderStatusService2 { Url = url })
            {
                var state = service.GetRecorderStatus("token");
                var status = service.GetCurrentDeviceStatus("token", new[] { camera }).CameraDeviceStatusArray.Single();
                var stream = service.GetVideoDeviceStatistics("token", new[] { camera }).Single();

                Assert.Equal(("Attached", "Connected"), (state.AttachState, state.ConnectionState));
                // Error is absent from the reply, so it keeps its default false.
                Assert.Equal((camera, true, true, true, false), (status.DeviceId, status.Enabled, status.Started, status.Recording, status.Error));
                var video = stream.VideoStreamStatisticsArray.Single();
                // The L and UL suffixes make the expected elements long and ulong, matching the
                // parsed UsedSpaceInBytes and BPS.
                Assert.Equal((1536L, 2048UL, 12.5, "H264", true, false), (stream.UsedSpaceInBytes, video.BPS, video.FPS, video.VideoFormat, video.LiveStreamDefault, video.RecordingStream));
            }
        }

        [Fact]
        public void A_refused_token_reaches_the_caller_as_a_soap_fault()
        {
            var url = Serve(action => "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>Token invalid</faultstring></soap:Fault>", 1);
            using (var service = new RecorderStatusService2 { Url = url })
            {
                var fault = Assert.ThrowsAny<SoapException>(() => service.GetRecorderStatus("expired"));
                // The faultstring becomes the exception message.
                Assert.Equal("Token invalid", fault.Message);
            }
        }
    }
}
