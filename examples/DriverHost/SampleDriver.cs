// A small driver plug-in for the driver process (part 073) to host in this example: it drives the device
// stand-in (DeviceStandIn.cs) through the driver framework's managers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using VideoOS.Platform.DriverFramework;
using VideoOS.Platform.DriverFramework.Data;
using VideoOS.Platform.DriverFramework.Data.Settings;
using VideoOS.Platform.DriverFramework.Definitions;
using VideoOS.Platform.DriverFramework.Exceptions;
using VideoOS.Platform.DriverFramework.Managers;

namespace DriverHost
{
    /// <summary>
    /// Declares the driver's identity and builds one container per hardware connection, in which
    /// every manager shares a single SampleConnectionManager.
    /// </summary>
    public class SampleDriverDefinition : DriverDefinition
    {
        /// <summary>
        /// Reference ids of the two input events; PollEvents issues them and
        /// FetchHardwareDefinition declares them, so both sides stay consistent through these
        /// fields.
        /// </summary>
        public static readonly Guid InputActivated = new Guid("5a1e0f3c-1d2b-4c55-8a57-0b7f2e6c9d01");
        public static readonly Guid InputDeactivated = new Guid("5a1e0f3c-1d2b-4c55-8a57-0b7f2e6c9d02");

        public override DriverInfo DriverInfo { get; } = new DriverInfo
        {
            Id = new Guid("5a1e0f3c-1d2b-4c55-8a57-0b7f2e6c9d00"),
            Name = "Sample I/O camera driver",
            GroupName = "Examples",
            Version = "1.0",
            SupportedProducts = { new ProductDefinition { Id = new Guid("5a1e0f3c-1d2b-4c55-8a57-0b7f2e6c9d10"), Name = "IO-Cam-1" } },
        };

        /// <summary>
        /// The connection is created first because the configuration, output and stream managers
        /// each receive it in their constructors, and every device command goes through it.
        /// </summary>
        protected override Container CreateContainer()
        {
            var connection = new SampleConnectionManager();
            var container = new Container { ConnectionManager = connection, ConfigurationManager = new SampleConfigurationManager(connection) };
            container.OutputManager = new SampleOutputManager(connection);
            container.StreamManager = new SampleStreamManager(connection);
            // Events can only be set once the container exists, since the subscriber comes from
            // it; it must be set before Connect starts polling, or PollEvents has nowhere to add
            // events.
            connection.Events = container.EventSubscriber;
            return container;
        }
    }

    /// <summary>
    /// Lets the hardware definition declare an input device, which carries the two input events.
    /// </summary>
    internal class InputDeviceDefinition : DeviceDefinitionBase
    {
        public override DeviceType DeviceType => DeviceType.Input;
    }

    /// <summary>One line connection to the device; polls its input changes and issues them as events.</summary>
    internal class SampleConnectionManager : ConnectionManager
    {
        private TcpClient _client;
        private StreamReader _reader;
        private StreamWriter _writer;
        private Timer _eventPoll;
        public EventSubscriber Events { get; set; }

        /// <summary>
        /// False before Connect and after Close, because a missing client counts as not connected.
        /// </summary>
        public override bool IsConnected => _client?.Connected == true;

        /// <summary>
        /// Runs in this order: TCP connect, then the line reader and writer, then LOGIN, and only
        /// after a successful login the event poll timer.
        /// </summary>
        public override void Connect(Uri uri, string userName, SecureString password, ICollection<HardwareSetting> hardwareSettings)
        {
            try
            {
                _client = new TcpClient(uri.Host, uri.Port);
            }
            catch (SocketException e)
            {
                // An unreachable host is reported as a lost connection rather than as a raw socket
                // error.
                throw new ConnectionLostException("Device not reachable: " + e.Message);
            }
            _reader = new StreamReader(_client.GetStream());
            // AutoFlush sends each command immediately, before Send blocks waiting for the
            // device's reply line.
            _writer = new StreamWriter(_client.GetStream()) { AutoFlush = true };
            // The password is copied to unmanaged memory only for the LOGIN line; the finally
            // block zeroes and frees it whether or not login succeeds.
            var ptr = Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                if (Send("LOGIN " + userName + " " + Marshal.PtrToStringUni(ptr)) != "OK")
                {
                    // Closes the socket before throwing, so a refused login leaves no open
                    // connection and no poll timer.
                    Close();
                    throw new AuthenticationException("Device refused user " + userName);
                }
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
            // The first poll runs 100 ms after login and then every 100 ms on a thread-pool
            // thread, concurrently with manager calls.
            _eventPoll = new Timer(_ => PollEvents(), null, 100, 100);
        }

        /// <summary>
        /// Sends one command line and returns the device's single reply line.
        /// </summary>
        public string Send(string command)
        {
            // The timer thread and the managers share the reader and writer. Locking each write
            // and read as one pair stops one caller from taking another caller's reply.
            lock (this)
            {
                _writer.WriteLine(command);
                return _reader.ReadLine();
            }
        }

        /// <summary>
        /// The EVENTS reply is a comma-separated list of number:STATE items. For example,
        /// "1:ON,2:OFF" issues InputActivated from "input1" and InputDeactivated from "input2",
        /// each with an Input value of its number. Any state other than ON counts as deactivated,
        /// and an empty reply issues nothing.
        /// </summary>
        private void PollEvents()
        {
            try
            {
                foreach (var change in Send("EVENTS").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = change.Split(':');
                    Events.AddEvent(new IssuedEvent("input" + parts[0], parts[1] == "ON" ? SampleDriverDefinition.InputActivated : SampleDriverDefinition.InputDeactivated,
                        new Dictionary<string, string> { { "Input", parts[0] } }));
                }
            }
            catch (Exception) when (!IsConnected) { }
        }

        public override void Close()
        {
            // The timer is stopped before the socket closes so no new poll starts on a closed
            // stream; both null checks let Close run before Connect.
            _eventPoll?.Dispose();
            _client?.Close();
        }
    }

    internal class SampleConfigurationManager : ConfigurationManager
    {
        private readonly SampleConnectionManager _connection;
        public SampleConfigurationManager(SampleConnectionManager connection) { _connection = connection; }

        public override ProductInformation FetchProductInformationCorporate()
        {
            // The INFO reply is space-separated, for example "A B C D": A is the serial, B the
            // MAC, C the firmware, and D both the product and hardware name.
            var info = _connection.Send("INFO").Split(' ');
            return new ProductInformation { SerialNumber = info[0], MacAddress = info[1], FirmwareVersion = info[2], ProductName = info[3], HardwareName = info[3] };
        }

        public override HardwareDefinition FetchHardwareDefinition()
        {
            // One array is shared by the input device and the hardware-wide event list.
            var events = new[]
            {
                new EventDefinition { DisplayName = "Input activated", ReferenceId = SampleDriverDefinition.InputActivated },
                new EventDefinition { DisplayName = "Input deactivated", ReferenceId = SampleDriverDefinition.InputDeactivated },
            };
            return new HardwareDefinition
            {
                Devices =
                {
                    new CameraDeviceDefinition { DeviceId = "camera1", DisplayName = "Camera 1", Streams = new[] { new StreamDefinition { DisplayName = "Video", ReferenceId = "video1" } } },
                    new InputDeviceDefinition { DeviceId = "input1", DisplayName = "Input 1", DeviceEvents = events },
                    new OutputDeviceDefinition { DeviceId = "output1", DisplayName = "Output 1", SupportSetState = true },
                },
                Events = events,
            };
        }
    }

    internal class SampleOutputManager : OutputManager
    {
        private readonly SampleConnectionManager _connection;
        public SampleOutputManager(SampleConnectionManager connection) { _connection = connection; }
        /// <summary>
        /// Strips the "output" prefix, so "output1" becomes "1".
        /// </summary>
        private static string Number(string deviceId) => deviceId.Substring("output".Length);
        /// <summary>
        /// Returns true only for an exact "ON" reply; every other reply is false, never null.
        /// </summary>
        public override bool? IsActivated(string deviceId) => _connection.Send("STATE " + Number(deviceId)) == "ON";
        public override void ActivateOutput(string deviceId) => _connection.Send("OUTPUT " + Number(deviceId) + " ON");
        public override void DeactivateOutput(string deviceId) => _connection.Send("OUTPUT " + Number(deviceId) + " OFF");
        public override void TriggerOutput(string deviceId, int durationInMs) => throw new NotSupportedException("The sample output has no trigger");
    }

    internal class SampleStreamManager : StreamManager
    {
        private readonly SampleConnectionManager _connection;
        public SampleStreamManager(SampleConnectionManager connection) { _connection = connection; }

        /// <summary>
        /// Each session uses the shared connection; the device and stream ids are not used.
        /// </summary>
        protected override BaseStreamSession CreateSession(string deviceId, Guid streamId) => new Session(_connection);

        private class Session : BaseStreamSession
        {
            private readonly SampleConnectionManager _connection;
            public Session(SampleConnectionManager connection) { _connection = connection; }

            public override LiveFrame GetLiveFrame(TimeSpan timeout)
            {
                // The FRAME reply is Base64 image data. The frame header is the current UTC tick
                // count as 8 bytes in this machine's byte order.
                var data = Convert.FromBase64String(_connection.Send("FRAME"));
                var header = BitConverter.GetBytes(DateTime.UtcNow.Ticks);
                return new LiveFrame { StreamLiveStatus = StreamLiveStatus.Valid, Header = new FrameHeader(header), Data = data };
            }
        }
    }
}
