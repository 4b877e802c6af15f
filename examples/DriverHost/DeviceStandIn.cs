// Stands in for an I/O device with a camera: a small line protocol on 127.0.0.1 (not a real device).
// LOGIN <user> <password> -> OK|DENIED; INFO -> <serial> <mac> <firmware> <model>; OUTPUT <n> ON|OFF -> OK
// (input <n> is wired to output <n> and follows it); STATE <n> -> ON|OFF; EVENTS -> input changes since the
// last call ("1:ON,1:OFF" or empty); FRAME -> a grey test picture, base64.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DriverHost
{
    /// <summary>
    /// Serves one thread per connection. Each connection keeps its own login flag, while the
    /// outputs, the pending events and the frame counter are shared by all connections.
    /// </summary>
    public sealed class DeviceStandIn : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free loopback port, which Port reads once Start has
        /// bound it.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string _user, _password;
        private readonly Dictionary<int, bool> _outputs = new Dictionary<int, bool>();
        private readonly List<string> _events = new List<string>();
        private int _frameNumber;

        public DeviceStandIn(string user, string password)
        {
            _user = user;
            _password = password;
            _listener.Start();
            // The accept thread is a background thread, so it does not keep the process alive.
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        private void Accept()
        {
            try
            {
                while (true)
                {
                    // Blocks until a client connects. Once Dispose stops the listener, this call
                    // throws and the loop ends quietly through the catches below.
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
            {
                var loggedIn = false;
                string line;
                try
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        var words = line.Split(' ');
                        // Every LOGIN resets the flag, so a failed LOGIN after a good one logs the
                        // connection out again. Commands are case-sensitive and are split on
                        // single spaces.
                        if (words[0] == "LOGIN")
                            writer.WriteLine((loggedIn = words.Length == 3 && words[1] == _user && words[2] == _password) ? "OK" : "DENIED");
                        else if (!loggedIn)
                            writer.WriteLine("DENIED");
                        else
                            writer.WriteLine(Answer(words));
                    }
                }
                catch (IOException) { }
            }
        }

        private string Answer(string[] words)
        {
            // This one lock also guards _events and _frameNumber, because several connection
            // threads may answer at once.
            lock (_outputs)
            {
                switch (words[0])
                {
                    case "INFO":
                        return "SN4711 0A1B2C3D4E5F 2.1 IO-Cam-1";
                    case "OUTPUT":
                        var on = words[2] == "ON";
                        var n = int.Parse(words[1]);
                        // An event is queued only for a new output or a changed state: OUTPUT 1 ON
                        // sent twice queues a single "1:ON", and a first OUTPUT 2 OFF queues
                        // "2:OFF".
                        if (!_outputs.TryGetValue(n, out var was) || was != on) _events.Add(n + (on ? ":ON" : ":OFF"));
                        _outputs[n] = on;
                        return "OK";
                    case "STATE":
                        return _outputs.TryGetValue(int.Parse(words[1]), out var state) && state ? "ON" : "OFF";
                    case "EVENTS":
                        // The events are joined and cleared under the same lock, so each change is
                        // reported by exactly one EVENTS call.
                        var events = string.Join(",", _events);
                        _events.Clear();
                        return events;
                    case "FRAME":
                        var picture = new byte[64];
                        // All 64 bytes get 128 plus the frame count: the first frame gives 128 and
                        // the second 129. The byte cast wraps, so the 129th frame gives 0.
                        for (var i = 0; i < picture.Length; i++) picture[i] = (byte)(128 + _frameNumber);
                        _frameNumber++;
                        return Convert.ToBase64String(picture);
                    default:
                        return "ERROR unknown command";
                }
            }
        }

        /// <summary>
        /// Connections that were already accepted keep their threads until their clients close
        /// them.
        /// </summary>
        public void Dispose() => _listener.Stop();
    }
}
