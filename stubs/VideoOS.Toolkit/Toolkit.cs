// Stands in for the media toolkit (VideoOS.Toolkit, a wrapper of the native media engine). Not the engine:
// the "source" toolkit here reads the live data of one device from a plain TCP feed at the configured
// server_uri (host:port). It sends "LIVE <device id> <token>" and "TOKEN <token>" lines and reads blocks of
// [int32 length, little-endian][data]. Written from the callers in part 099.
using System;
using System.IO;
using System.Net.Sockets;
using System.Xml.Linq;

namespace VideoOS.Toolkit
{
    /// <summary>A block of media data.</summary>
    public interface IData
    {
        byte[] GetData();
    }

    public class NotConnectedException : Exception
    {
        public NotConnectedException(string message) : base(message) { }
    }

    public interface IToolkit
    {
    }

    public interface ILiveSourceToolkit : IToolkit
    {
        enum GetLiveStatus
        {
            Success,
            Timeout
        }

        void Connect(TimeSpan timeout);
        void StartLiveStream();
        GetLiveStatus GetLiveData(out IData data, TimeSpan timeout);
        void UpdateConfiguration(string key, string value);
        void StopLiveStream();
        void Disconnect();
        void Break();
    }

    public sealed class ToolkitFactory : IDisposable
    {
        /// <summary>Creates the toolkit the XML configuration describes; only the image source ("is") provider exists.</summary>
        public IToolkit CreateInstance(string xml)
        {
            var root = XElement.Parse(xml);
            if ((string)root.Attribute("type") != "source" || (string)root.Element("provider") != "is")
                throw new NotSupportedException("Only the live source toolkit is available");
            var config = root.Element("config");
            var token = config?.Element("authorization")?.Element("token");
            return new LiveSourceToolkit((string)config?.Element("server_uri"), (string)config?.Element("device_id"), (string)token, (string)token?.Attribute("update_key"));
        }

        public void DeleteInstance(IToolkit toolkit) => (toolkit as LiveSourceToolkit)?.Break();

        public void Dispose() { }
    }

    internal sealed class LiveSourceToolkit : ILiveSourceToolkit
    {
        private readonly string _server, _deviceId, _updateKey;
        private string _token;
        private TcpClient _client;
        private BinaryReader _reader;
        private StreamWriter _writer;

        public LiveSourceToolkit(string server, string deviceId, string token, string updateKey)
        {
            _server = server;
            _deviceId = deviceId;
            _token = token;
            _updateKey = updateKey;
        }

        public void Connect(TimeSpan timeout)
        {
            var uri = new Uri(_server.Contains("://") ? _server : "tcp://" + _server);
            _client = new TcpClient();
            try
            {
                if (!_client.ConnectAsync(uri.Host, uri.Port).Wait(timeout))
                    throw new NotConnectedException("No answer from " + _server);
            }
            catch (AggregateException e)
            {
                throw new NotConnectedException(e.InnerException?.Message);
            }
            _reader = new BinaryReader(_client.GetStream());
            _writer = new StreamWriter(_client.GetStream()) { AutoFlush = true };
        }

        public void StartLiveStream() => Send("LIVE " + _deviceId + " " + _token);

        public ILiveSourceToolkit.GetLiveStatus GetLiveData(out IData data, TimeSpan timeout)
        {
            data = null;
            if (_client == null) throw new NotConnectedException("Not connected");
            _client.ReceiveTimeout = (int)timeout.TotalMilliseconds;
            try
            {
                var length = _reader.ReadInt32();
                data = new Data(_reader.ReadBytes(length));
                return ILiveSourceToolkit.GetLiveStatus.Success;
            }
            catch (IOException e) when (e.InnerException is SocketException se && se.SocketErrorCode == SocketError.TimedOut)
            {
                return ILiveSourceToolkit.GetLiveStatus.Timeout;
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                throw new NotConnectedException(e.Message);
            }
        }

        public void UpdateConfiguration(string key, string value)
        {
            if (key != _updateKey) return;
            _token = value;
            Send("TOKEN " + value);
        }

        private void Send(string line)
        {
            if (_writer == null) throw new NotConnectedException("Not connected");
            _writer.WriteLine(line);
        }

        /// <summary>
        /// This stub's StopLiveStream has an empty body and sends nothing to the feed, so data
        /// blocks can keep arriving until Disconnect or Break closes the connection, whereas the
        /// toolkit's own StopLiveStream ends the live stream.
        /// </summary>
        public void StopLiveStream() { }

        public void Disconnect() => Break();

        public void Break() => _client?.Close();

        private sealed class Data : IData
        {
            private readonly byte[] _bytes;
            public Data(byte[] bytes) { _bytes = bytes; }
            public byte[] GetData() => _bytes;
        }
    }
}
