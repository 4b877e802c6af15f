// Stands in for a video processing service (VPS) on 127.0.0.1: a minimal WebSocket endpoint (handshake and
// binary frames over a TcpListener, since Mono's HttpListener has no WebSockets) that takes the driver's
// configuration message and answers each with one processed frame and one block of ONVIF JSON metadata. It serves
// one connection after another (the driver connects again after each settings change) and keeps the bearer token
// each connection brought.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using VideoOS.Vps.VpsCommon;

namespace DriverHost
{
    /// <summary>
    /// Serves one WebSocket client at a time on a background thread, answers configuration
    /// messages, and exposes the last configuration and Authorization header it saw for checks.
    /// </summary>
    public sealed class VpsStandIn : IDisposable
    {
        private readonly TcpListener _listener;

        public VpsStandIn(int port)
        {
            // Only the loopback interface is served. With port 0 the system picks a free port,
            // which is why Url reads the bound port back from LocalEndpoint.
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Url = "ws://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/gstreamer/pipelines";
            // A background thread, so it never keeps the process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; }

        public string LastConfiguration { get; private set; }

        public string LastAuthorization { get; private set; }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                // Stopping the listener in Dispose makes AcceptTcpClient throw, which ends the
                // thread.
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
                try
                {
                    using (client)
                    {
                        var stream = client.GetStream();
                        Handshake(stream);
                        byte[] message;
                        while ((message = ReadMessage(stream)) != null)
                        {
                            // Non-configuration messages are read and ignored.
                            if (MessageFactory.CreateMessage(message).Header.MessageType != MessageBase.MessageType.Configuration) continue;
                            // Stores the payload after the fixed header as UTF-8 text.
                            LastConfiguration = Encoding.UTF8.GetString(message, MessageHeader.HeaderSize, message.Length - MessageHeader.HeaderSize);
                            // Each configuration is answered with one media message, then one
                            // metadata message stamped with a fixed time in milliseconds since the
                            // Unix epoch.
                            WriteMessage(stream, new MessageMedia(new byte[] { 0x01, 0x02, 0x03, 0x04 }).ToBytes());
                            var time = (ulong)(new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                            WriteMessage(stream, new MessageMetadata(Encoding.UTF8.GetBytes("{\"objects\":[{\"type\":\"Human\"}]}"), time).ToBytes());
                        }
                        // Runs after the client's close frame: answers with an empty close frame
                        // (FIN plus opcode 8).
                        WriteFrame(stream, 0x88, new byte[0]);
                    }
                }
                catch (Exception e) when (e is SocketException || e is IOException || e is ObjectDisposedException || e is InvalidOperationException || e is ArgumentException) { }
            }
        }

        private void Handshake(NetworkStream stream)
        {
            // leaveOpen keeps the network stream usable for frames after the header lines are
            // read.
            var reader = new StreamReader(stream, Encoding.ASCII, false, 1, true);
            string line, key = null;
            // Header lines are read up to the blank line. The substrings skip the 18-character
            // "Sec-WebSocket-Key:" and the 14-character "Authorization:".
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)) key = line.Substring(18).Trim();
                else if (line.StartsWith("Authorization:", StringComparison.OrdinalIgnoreCase)) LastAuthorization = line.Substring(14).Trim();
            string accept;
            using (var sha1 = SHA1.Create())
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            var answer = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(answer, 0, answer.Length);
        }

        /// <summary>Reads one whole (possibly fragmented) client message; null when the client closes.</summary>
        private static byte[] ReadMessage(Stream stream)
        {
            var message = new MemoryStream();
            while (true)
            {
                var head = ReadExactly(stream, 2);
                var opcode = head[0] & 0x0F;
                long length = head[1] & 0x7F;
                // Length 126 means a 16-bit big-endian length follows; 127 means a 64-bit one,
                // reversed for the little-endian BitConverter.
                if (length == 126) { var extended = ReadExactly(stream, 2); length = (extended[0] << 8) | extended[1]; }
                if (length == 127) { var extended = ReadExactly(stream, 8); Array.Reverse(extended); length = BitConverter.ToInt64(extended, 0); }
                // Client frames are masked. An unmasked frame gets an all-zero mask, so the XOR
                // leaves its payload unchanged.
                var mask = (head[1] & 0x80) != 0 ? ReadExactly(stream, 4) : new byte[4];
                var payload = ReadExactly(stream, (int)length);
                for (var i = 0; i < payload.Length; i++) payload[i] ^= mask[i % 4];
                if (opcode == 8) return null;
                message.Write(payload, 0, payload.Length);
                // Frames are appended until one has the FIN bit set, so fragmented messages come
                // back whole.
                if ((head[0] & 0x80) != 0) return message.ToArray();
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (var read = 0; read < count;)
            {
                var n = stream.Read(buffer, read, count - read);
                // A zero-byte read means the peer closed mid-frame; the IOException is caught in
                // Serve.
                if (n == 0) throw new IOException("closed");
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// 0x82 is FIN plus the binary opcode. Server frames are never masked.
        /// </summary>
        private static void WriteMessage(Stream stream, byte[] data) => WriteFrame(stream, 0x82, data);

        /// <summary>One final frame, head and payload in one write.</summary>
        private static void WriteFrame(Stream stream, byte first, byte[] data)
        {
            // Short payloads put their length in the second byte. Longer ones use marker 126 and a
            // 16-bit length, so 300 bytes give the head {first, 126, 0x01, 0x2C}.
            var head = data.Length < 126 ? new byte[] { first, (byte)data.Length } : new byte[] { first, 126, (byte)(data.Length >> 8), (byte)data.Length };
            var frame = new byte[head.Length + data.Length];
            head.CopyTo(frame, 0);
            data.CopyTo(frame, head.Length);
            stream.Write(frame, 0, frame.Length);
        }

        public void Dispose() => _listener.Stop();
    }
}
