/*
 * Runs AviGen's non-public static Main by reflection on a job XML file and reads the result from
 * Environment.ExitCode. Each test works in its own temp folder, removed in Dispose. Media sources
 * point at loopback ports that either have a listener running or were freed again. The one job
 * that exports footage reads JPEG frames from the folder named by AVIEXPORT_RECORDINGS, with each
 * frame's recording time taken from its file's last-write time.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using VideoOS.Common.Integration.AviConfig;
using Xunit;

namespace VideoOS.Server.AviGen.Tests
{
    /// <summary>Runs AviGen's Main on job files and checks its exit code, as the server does.</summary>
    public class AviGenJobTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so every test gets its own folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "avigen-" + Guid.NewGuid().ToString("N"));

        public AviGenJobTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>
        /// Formats as UTC with milliseconds and a trailing Z without converting, so callers pass
        /// UTC times.
        /// </summary>
        private static string Utc(DateTime t) => t.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

        /// <summary>
        /// Writes the job to job.xml and calls Main with the file path first; Run(xml, "token")
        /// passes ["…/job.xml", "token"].
        /// </summary>
        private int Run(string jobXml, params string[] extraArgs)
        {
            var file = Path.Combine(_dir, "job.xml");
            File.WriteAllText(file, jobXml);
            var args = new string[extraArgs.Length + 1];
            args[0] = file;
            extraArgs.CopyTo(args, 1);
            // Reset first because Main reports through the process-wide ExitCode, and a value left
            // by an earlier run would otherwise be read back.
            Environment.ExitCode = 0;
            typeof(CodecNotSupportedException).Assembly.GetType("VideoOS.Server.AviGen.Program")
                .GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .Invoke(null, new object[] { args });
            return Environment.ExitCode;
        }

        /// <summary>
        /// TempDirectory is _dir/out, where Main writes its output. The avi, jpg and source
        /// arguments are inserted as raw XML.
        /// </summary>
        private string Job(string avi, string jpg, string sources, bool getCodec = false) =>
            $"<AviConfig TempDirectory=\"{_dir}/out\" GetCodec=\"{(getCodec ? "true" : "false")}\">{avi}{jpg}<MediaSources>{sources}</MediaSources></AviConfig>";

        private static string Source(string element, int port) =>
            $"<{element} Address=\"http://127.0.0.1:{port}/\" DeviceId=\"{Guid.NewGuid()}\"/>";

        /// <summary>
        /// Returns a port whose listener is already stopped, so connections to it are refused; this
        /// models an unreachable recorder.
        /// </summary>
        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void CodecListingWritesCodecsBinAndSucceeds()
        {
            Assert.Equal(0, Run(Job("<Avi/>", "", "", getCodec: true), "token"));
            using (var stream = File.OpenRead(Path.Combine(_dir, "out") + "\\Codecs.bin"))   // the path as the code writes it
                Assert.Equal(0x47504A4D, ((AviCodec64[])new BinaryFormatter().Deserialize(stream)).Single().FourCC);   // MJPG
        }

        [Fact]
        public void JobWritesTheRecordedJpegsAndAnMjpegClip()
        {
            var device = Guid.NewGuid();
            var recorded = DateTime.UtcNow.AddMinutes(-1);
            // Truncating to a whole second puts every frame on an exact second, so the expected
            // file names end in .000.
            recorded = recorded.AddTicks(-(recorded.Ticks % TimeSpan.TicksPerSecond));
            Directory.CreateDirectory(Path.Combine(_dir, "rec", device.ToString()));
            // Frames 0.jpg to 9.jpg are stamped recorded+0 s to recorded+9 s.
            for (int i = 0; i < 10; i++)   // one frame a second
            {
                var file = Path.Combine(_dir, "rec", device.ToString(), i + ".jpg");
                using (var bitmap = new Bitmap(64, 48))
                    bitmap.Save(file, ImageFormat.Jpeg);
                File.SetLastWriteTimeUtc(file, recorded.AddSeconds(i));
            }
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Cleared again in the finally block so later tests do not see it.
            Environment.SetEnvironmentVariable("AVIEXPORT_RECORDINGS", Path.Combine(_dir, "rec"));
            try
            {
                // A listening port makes the recorder reachable even though no connection is ever
                // accepted.
                var source = $"<VideoSource Address=\"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/\" DeviceId=\"{device}\"/>";
                // The AVI covers 2 s to 4 s at 5 fps. Handler 1196444237 is 0x47504A4D, the same
                // FourCC the codec test expects. The two JPEGs are requested at 0.5 s and 0.5 + 2
                // = 2.5 s, which match the frames at 1 s and 3 s.
                Assert.Equal(0, Run(Job($"<Avi OutputFile=\"clip.avi\" StartTimeUtc=\"{Utc(recorded.AddSeconds(2))}\" EndTimeUtc=\"{Utc(recorded.AddSeconds(4))}\" Framerate=\"5\"><Compressor Handler=\"1196444237\" Quality=\"50\"/></Avi>",
                    $"<Jpg NoOfImages=\"2\" StartTimeUtc=\"{Utc(recorded.AddSeconds(0.5))}\" TimeBtwMs=\"2000\"/>", source), "token"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("AVIEXPORT_RECORDINGS", null);
                listener.Stop();
            }

            // each image is the first recorded frame at or after its time, named after that frame's time
            Assert.Equal(new[] { recorded.AddSeconds(1), recorded.AddSeconds(3) }.Select(t => $"{t:dd.MM.yyyy - HH.mm.ss.fff}.jpg"),
                Directory.GetFiles(Path.Combine(_dir, "out"), "*.jpg").Select(Path.GetFileName).OrderBy(n => n));
            var avi = File.ReadAllBytes(Path.Combine(_dir, "out", "clip.avi"));
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(avi, 0, 4));
            Assert.Equal("AVI ", System.Text.Encoding.ASCII.GetString(avi, 8, 4));
            // Offset 48 is 12 bytes of RIFF header, 12 of the hdrl LIST header and 8 of the avih
            // chunk header, followed by four DWORDs before the frame count.
            Assert.Equal(10, BitConverter.ToInt32(avi, 48));   // avih total frames: 2 s at 5 frames a second
            Assert.Contains("vidsMJPG", System.Text.Encoding.ASCII.GetString(avi));   // the video stream's type and codec
        }

        [Fact]
        public void JpegJobWaitsForRecordingThenReportsBrokenConnection()
        {
            var start = DateTime.UtcNow.AddSeconds(-4);   // 2 images 500 ms apart, +5 s: about 2 s to wait
            var watch = Stopwatch.StartNew();
            int exit = Run(Job("<Avi/>", $"<Jpg NoOfImages=\"2\" StartTimeUtc=\"{Utc(start)}\" TimeBtwMs=\"500\"/>",
                Source("VideoSource", FreePort())), "token");
            // Exit code 12 is the broken-connection result, since nothing listens on the freed
            // port.
            Assert.Equal(12, exit);
            // The bound of 1.5 s leaves some margin under the computed wait of about 2 s.
            Assert.True(watch.Elapsed >= TimeSpan.FromSeconds(1.5), watch.Elapsed.ToString());
        }

        [Fact]
        public void JpegJobWithReachableRecorderButNoFootageReportsNoImages()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var start = DateTime.UtcNow.AddHours(-1);   // past the 5-minute wait for footage
                // Exit code 11 is expected when the recorder is reachable but has no footage.
                Assert.Equal(11, Run(Job("<Avi/>", $"<Jpg NoOfImages=\"1\" StartTimeUtc=\"{Utc(start)}\" TimeBtwMs=\"500\"/>",
                    Source("VideoSource", ((IPEndPoint)listener.LocalEndpoint).Port)), "token"));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void AudioOnlyAviJobStopsAtUnavailableCodec()
        {
            var t = Utc(DateTime.UtcNow.AddHours(-1));
            // The start and end times are equal and the only source is audio; this job ends with
            // exit code 10.
            Assert.Equal(10, Run(Job($"<Avi OutputFile=\"clip.avi\" StartTimeUtc=\"{t}\" EndTimeUtc=\"{t}\" Framerate=\"5\"><Compressor Handler=\"1145656920\"/></Avi>",
                "", Source("AudioSource", FreePort())), "token"));
        }

        [Fact]
        public void JobFileMistakesGiveTheirExitCodes()
        {
            // Exit code 2 is for a non-numeric NoOfImages, 3 for an unknown root element and 99
            // for a missing token argument.
            Assert.Equal(2, Run("<AviConfig><Jpg NoOfImages=\"two\"/></AviConfig>", "token"));
            Assert.Equal(3, Run("<Job/>", "token"));
            Assert.Equal(99, Run(Job("<Avi/>", "", "")));   // no token
            // Main is called directly here because Run always writes the job file, and this case
            // needs a path that does not exist, which gives exit code 1.
            Environment.ExitCode = 0;
            typeof(CodecNotSupportedException).Assembly.GetType("VideoOS.Server.AviGen.Program")
                .GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .Invoke(null, new object[] { new[] { Path.Combine(_dir, "missing.xml"), "token" } });
            Assert.Equal(1, Environment.ExitCode);
        }
    }
}
