// Example host: does the recording server's part for the driver parts and the media pipeline's part for the
// motion detection plug-in. Commands: process | motion | icp.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using VideoOS.Common.Integration.Definition;
using VideoOS.Common.Integration.Drivers;
using VideoOS.Common.Integration.Media;
using VideoOS.Common.Integration.Plugins;
using VideoOS.IO.Drivers;
using VideoOS.IO.Drivers.DriverFrameworkShared;

namespace DriverHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.FirstOrDefault())
            {
                case "process": return RunDriverProcess();
                case "motion": return RunMotionPlugin();
                case "icp": return RunIcp();
                case "vps": return RunVps(args.Length > 1 ? int.Parse(args[1]) : 52311);
                default:
                    Console.WriteLine("DriverHost process | motion | icp | vps [<port of the VPS stand-in>]");
                    return 2;
            }
        }

        /// <summary>Starts the driver process on this example's sample driver and calls it as the recorder does.</summary>
        private static int RunDriverProcess()
        {
            var bin = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var exe = Path.Combine(bin, "VideoOS.IO.Drivers.DriverProcess.exe");
            var instanceId = Guid.NewGuid();
            var address = VideoOS.IO.Drivers.DriverProcess.Program.ServiceAddress(instanceId).ToString();
            var arguments = instanceId + " SingleDriverMode \"" + Path.Combine(bin, "DriverHost.exe") + "\"";
            var onMono = Type.GetType("Mono.Runtime") != null;
            using (var device = new DeviceStandIn("admin", "secret"))
            using (var process = Process.Start(new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\" " + arguments : arguments) { UseShellExecute = false }))
            {
                var factory = new ChannelFactory<IDriverFrameworkProcess>(new NetTcpBinding(SecurityMode.None), address);
                try
                {
                    var driver = WaitUntilServed(factory);
                    var info = driver.GetPluginDriverInformation();
                    Console.WriteLine($"driver: {info.DriverName} {info.DriverVersion} ({info.DriverId}), products: {string.Join(", ", info.SupportedProducts.Select(p => p.Name))}");
                    foreach (var listed in driver.GetAllPluginDrivers(bin))
                        Console.WriteLine($"listed in {Path.GetFileName(listed.DriverFileName)}: {listed.DriverName}");

                    var deviceUri = new Uri("http://127.0.0.1:" + device.Port);
                    try
                    {
                        driver.Connect(deviceUri, "admin", "wrong", null);
                    }
                    catch (FaultException<ExceptionDetail> e)
                    {
                        Console.WriteLine($"connect with a wrong password: {e.Detail.Type}: {e.Detail.Message}");
                    }

                    var session = driver.Connect(deviceUri, "admin", "secret", new List<HardwareSetting>());
                    var product = driver.GetProductInformation(session);
                    Console.WriteLine($"session {session}: {product.ProductName} serial {product.SerialNumber} mac {product.MacAddress} firmware {product.FirmwareVersion}");
                    var hardware = driver.GetHardwareInformation(session);
                    foreach (var d in hardware.AllDevices)
                        Console.WriteLine($"  device {d.DeviceId} '{d.DeviceName}' type {d.DeviceType} streams {d.Streams.Count} events {d.DeviceEvents.Count} output {(d.OutputSupport != null ? "yes" : "no")}");

                    driver.StoreEventSubscription(session, new HashSet<Guid>(hardware.AllEvents.Select(e => e.ReferenceId)));
                    driver.SetOutputActivated(session, "output1", true);
                    Console.WriteLine("output1 activated, state: " + driver.GetOutputState(session, "output1"));
                    Thread.Sleep(300);
                    foreach (var e in driver.FetchDriverEvents(session))
                        Console.WriteLine($"  event {hardware.AllEvents.First(t => t.ReferenceId == e.EventId).DisplayName} from {e.SourceId}");
                    driver.SetOutputActivated(session, "output1", false);
                    Console.WriteLine("output1 deactivated, state: " + driver.GetOutputState(session, "output1"));

                    var stream = driver.CreateStream(session, "camera1", Guid.Empty);
                    Console.WriteLine("stream " + stream + " created");
                    LiveStreamResult frame;
                    try
                    {
                        frame = driver.GetLiveFrame(session, stream, TimeSpan.FromSeconds(1));
                    }
                    catch (FaultException<ExceptionDetail> e)
                    {
                        // Live frames pass through named Windows shared memory, which Mono does not offer.
                        Console.WriteLine("live frame: " + e.Detail.Message);
                        frame = new LiveStreamResult { Status = StreamLiveStatus.NoConnection };
                    }
                    Console.WriteLine($"live frame: {frame.Status}, {frame.DataLength} bytes in shared memory {frame.MemoryMappedFileId}");
                    if (frame.Status == StreamLiveStatus.DataReceived)
                    {
                        try
                        {
                            using (var buffer = new MemoryMappedStreamReader().Read(frame.MemoryMappedFileId, frame.DataLength))
                                Console.WriteLine($"  read back {buffer.Length} bytes");
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("  read back failed: " + e.Message);
                        }
                    }
                    driver.DestroyStream(session, stream);

                    driver.Disconnect(session);
                    try
                    {
                        driver.GetProductInformation(session);
                    }
                    catch (FaultException<ExceptionDetail> e)
                    {
                        Console.WriteLine("after disconnect: " + e.Detail.Message);
                    }
                    return 0;
                }
                finally
                {
                    factory.Abort();
                    if (!process.HasExited) process.Kill();
                }
            }
        }

        private static IDriverFrameworkProcess WaitUntilServed(ChannelFactory<IDriverFrameworkProcess> factory)
        {
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    var driver = factory.CreateChannel();
                    driver.KeepAlive();
                    return driver;
                }
                catch (Exception e) when ((e is EndpointNotFoundException || e is System.Net.Sockets.SocketException) && attempt < 50)
                {
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>The media pipeline's part for the motion detection plug-in (part 064).</summary>
        private static int RunMotionPlugin()
        {
            var pluginType = typeof(VideoOS.Plugin.MotionDetection.MotionDetectionPlugin).Assembly.GetTypes()
                .Single(t => typeof(IPlugin).IsAssignableFrom(t) && t.GetCustomAttribute<PluginAttribute>() != null);
            Console.WriteLine($"plug-in {pluginType.Name} id {pluginType.GetCustomAttribute<PluginAttribute>().Id}");
            var plugin = (IPlugin)Activator.CreateInstance(pluginType, new ConsoleDeviceLog());
            plugin.PluginEvent += (s, e) => Console.WriteLine($"  event {(e.EventTypeId == BuiltInEventTypes.EventIDs.MotionStarted ? "MotionStarted" : "MotionStopped")} at {e.Time:HH:mm:ss.fff}");

            plugin.SetConfiguration("<motion sensitivity='30' threshold='5'");
            plugin.SetConfiguration("<motion sensitivity='30' threshold='5' columns='4' rows='4' keyframesonly='false'/>");
            var start = new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            var frames = new List<Frame>();
            for (var i = 0; i < 8; i++)
            {
                // Frames 3-5 show a bright square moving along the top; the others are plain grey.
                var frame = new Frame(start.AddMilliseconds(100 * i), i % 4 == 0, 32, 32, i >= 3 && i <= 5 ? 8 : 0, (i - 3) * 8);
                frames.Add(frame);
                plugin.ProcessFrame(frame);
            }
            plugin.AddMetadataDelayed(frames.ToArray());
            foreach (var frame in frames)
                Console.WriteLine($"  frame {frame.Timestamp:HH:mm:ss.fff} in motion: {frame.Metadata[GlobalIDs.MotionSequenceGuid]}" +
                    (frame.Metadata.TryGetValue(GlobalIDs.MotionLevelGuid, out var levels) ? " levels: " + string.Join(" ", ((byte[])levels).Skip(2)) : ""));
            plugin.IsEnabled = false;
            return 0;
        }

        /// <summary>The VPS driver (part 099) as the recorder runs it: detect, set up, load, start, the devices' live feeds, stop.</summary>
        private static int RunVps(int port)
        {
            // The recorder's installation: its configuration names the authorization server and the recorder's client
            // id, and idp.tmp holds the client secret (written here where no recorder is installed, removed after).
            var folder = VideoOS.Common.Integration.OemResources.Instance.Recorder.CommonApplicationDataFolder;
            var configFile = Path.Combine(folder, VideoOS.Common.Integration.OemResources.Instance.Recorder.ConfigFileName);
            var secretFile = Path.Combine(folder, "idp.tmp");
            var written = !File.Exists(configFile) && !File.Exists(secretFile) && !File.Exists(Path.Combine(folder, "idp.sec"));
            using (var vps = new VpsStandIn(port))
            using (var tokenServer = new TokenServerStandIn("vps-recorder", "Secret1"))
            {
                var uri = new Uri("http://127.0.0.1:" + port + "/");
                var detected = new VpsAutoDetect().Detect(uri, "CORP\\operator", "secret", null, null);
                Console.WriteLine($"detect: {detected.Result}, driver {detected.DriverNumber}, product {detected.ProductId}, mac {detected.MacAddress}");

                var driver = new VpsHardwareDriver();
                driver.SetupNewDriver("<driver number='20002'><hardware><implementation class='VideoOS.IO.Drivers.VpsHardwareDriver'/></hardware></driver>",
                    uri, "CORP\\operator", "secret", "VpsProxy", null, null);
                Console.WriteLine($"set up: driver {driver.DriverNumber}, product {driver.ProductId}, hardware information (mac) {driver.HardwareInformation}");

                var settings = "<settings><settings hwid='hardware'><setting name='ServiceParameters' value='{\"pipeline\":\"detect\"}'/>" +
                    $"<setting name='DriverParameters' value='VPSNODES,{vps.Url}'/></settings><settings hwid='device:8.0'><setting name='VPSPropertyName' value='Objects'/></settings></settings>";
                var devices = new[] { new DeviceSetupInfo { DeviceId = Guid.NewGuid(), Hwid = "camera:0.0" }, new DeviceSetupInfo { DeviceId = Guid.NewGuid(), Hwid = "device:8.0" } };
                driver.Load(Guid.NewGuid(), uri, "CORP\\operator", "secret", "VpsProxy", null, driver.ProductId, driver.GetHardwareDefinitionXml(), settings, null, devices);
                if (written)
                {
                    Directory.CreateDirectory(folder);
                    File.WriteAllText(configFile, "<recorderconfig><server><authorizationserveraddress>" + tokenServer.Authority +
                        "</authorizationserveraddress></server><recorder><ClientRegistrationId>vps-recorder</ClientRegistrationId></recorder></recorderconfig>");
                    Console.WriteLine($"recorder configuration: {configFile} (authorization server {tokenServer.Authority})");
                }
                try
                {
                    foreach (var secret in new[] { "wrong secret", "Secret1" })
                    {
                        if (written) File.WriteAllText(secretFile, secret);
                        try
                        {
                            driver.Start();
                            Console.WriteLine($"start with client secret '{secret}': started, tokens issued {tokenServer.TokensIssued}, devices: " +
                                string.Join(", ", driver.Devices.Select(d => $"{d.Hwid} {d.DeviceType} ({d.Streams.Count} stream)")));
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine($"start with client secret '{secret}': {e.GetType().Name}: {e.Message}");
                        }
                    }

                    // The recorder's frame threads: each stream's feed is started and its next frames taken.
                    var streams = driver.Devices.SelectMany(d => d.Streams).ToList();
                    streams.ForEach(s => s.StartFeed());
                    foreach (var stream in streams)
                        using (var frame = NextFrame(stream))
                        {
                            var bytes = frame?.ToArray() ?? new byte[0];
                            Console.WriteLine(stream.Device.Hwid == "camera:0.0" ? $"{stream.Device.Hwid} frame: processed video from the VPS, {bytes.Length} bytes, state {stream.State}"
                                : bytes.Length < 16 ? $"{stream.Device.Hwid} frame: none, state {stream.State}"
                                : $"{stream.Device.Hwid} frame: metadata packet {bytes.Length} bytes, time {new DateTime(BitConverter.ToInt64(bytes, 4), DateTimeKind.Utc):o}: {System.Text.Encoding.UTF8.GetString(bytes, 16, bytes.Length - 16)}");
                        }
                    Console.WriteLine("the VPS got the configuration " + vps.LastConfiguration + " with authorization " + vps.LastAuthorization?.Substring(0, Math.Min(20, vps.LastAuthorization.Length)) + "...");
                    driver.Stop();
                    Console.WriteLine("stopped: feeds " + string.Join(", ", streams.Select(s => s.State)));
                }
                finally
                {
                    if (written)
                    {
                        File.Delete(configFile);
                        File.Delete(secretFile);
                    }
                }
                return 0;
            }
        }

        /// <summary>Takes a stream's next frame as the recorder's frame thread does: again after a wait without data, for up to 30 s.</summary>
        private static VideoOS.Platform.Primitives.ReadOnlySharedBuffer NextFrame(VideoOS.Common.Integration.MediaStreamBase stream)
        {
            for (var attempt = 0; attempt < 6; attempt++)
            {
                var frame = stream.GetNextFrame();
                if (frame != null) return frame;
            }
            return null;
        }

        /// <summary>The ICP driver helpers (part 079): the credentials and event metadata an ICP driver builds.</summary>
        private static int RunIcp()
        {
            var uri = new Uri("http://127.0.0.1:8080/icp");
            foreach (var user in new[] { "CORP\\operator", "operator" })
            {
                var credentials = ICPUtility.CreateCredentials(uri, user, "secret");
                var credential = credentials.GetCredential(uri, "Basic");
                Console.WriteLine($"{user}: windows user {ICPUtility.IsWindowsUser(user)}, {credentials.GetType().Name} for domain '{credential?.Domain}' user '{credential?.UserName}'");
            }
            try
            {
                ICPUtility.CreateCredentials(uri, "operator", "");
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine("empty password: " + e.Message);
            }
            var metadata = ICPUtility.CreateTriggerTimeMetadata(new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc));
            var args = new ICPEventEventArgs(Guid.NewGuid(), Guid.NewGuid(), metadata);
            foreach (var item in args.Metadata)
                Console.WriteLine($"event metadata {item.Key} = {item.Value}");
            Console.WriteLine($"error codes: no admin {ICPErrorCodes.LogOnErrorNoAdminAccess}, no access {ICPErrorCodes.LogOnErrorNoAccess}, no recorders {ICPErrorCodes.NoRecordersError}");
            return 0;
        }
    }

    /// <summary>A device setup the recorder keeps for a hardware.</summary>
    internal class DeviceSetupInfo : VideoOS.Common.Integration.IDeviceSetupInfo
    {
        public Guid DeviceId { get; set; }
        public string Hwid { get; set; }
        public string SettingsXml { get; set; }
    }

    /// <summary>A frame of the media pipeline: grey luminance, with a bright square of the given size at the top, from the given column.</summary>
    internal class Frame : IFrame
    {
        public Frame(DateTime timestamp, bool keyframe, int width, int height, int square, int left)
        {
            Timestamp = timestamp;
            IsKeyframe = keyframe;
            Width = width;
            Height = height;
            Data = Enumerable.Repeat((byte)100, width * height).ToArray();
            for (var y = 0; y < square; y++)
                for (var x = 0; x < square; x++)
                    Data[y * width + left + x] = 250;
        }

        public DateTime Timestamp { get; }
        public bool IsKeyframe { get; }
        public int Width { get; }
        public int Height { get; }
        public byte[] Data { get; }
        public Dictionary<Guid, object> Metadata { get; } = new Dictionary<Guid, object>();
        public void SetMetadata(FrameMetadata metadata) => Metadata[metadata.Id] = metadata.Value;
    }

    internal class ConsoleDeviceLog : IDeviceLog
    {
        public void LogInfo(string text) => Console.WriteLine("  log: " + text);
        public void LogError(string text) => Console.WriteLine("  log error: " + text);
    }
}
