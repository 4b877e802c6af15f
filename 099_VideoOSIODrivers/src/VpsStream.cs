/*
 * Bridges a camera's live feed and a remote processing service over a WebSocket, and delivers what
 * the service sends back into registered data pipes. The public start and stop calls register
 * pipes and count active streams. The first start launches a background loop. On each pass the
 * loop copies the token, parameters and camera under the shared lock, finds the camera's recording
 * server, and opens a WebSocket. A second thread runs the socket handler. The loop then sends the
 * service parameters and either pumps toolkit frames to the service or idles until the connection
 * stops. Changes to parameters or driver settings force a reconnect by cancelling the web
 * connection.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Platform;
using VideoOS.Platform.MediaProcessing;
using VideoOS.Platform.Primitives;
using VideoOS.Toolkit;
using VideoOS.Vps.VpsCommon;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// State here is shared by caller threads, the VPS loop thread and the send/receive thread;
    /// _vpsLock guards the pipes, token, parameters, camera and stream counter.
    /// </summary>
    public class VpsStream : IDisposable
    {
        /// <summary>
        /// Also used with Monitor.PulseAll in StopVpsLiveStream after the loop thread has been
        /// waited for.
        /// </summary>
        private object _vpsLock = new object();
        /// <summary>
        /// Timeout for each GetLiveData call; a single timeout ends the frame pump for that pass.
        /// </summary>
        private static readonly TimeSpan fiveSeconds = new TimeSpan(0, 0, 5);
        private WebSocket _wssClient = null;
        /// <summary>
        /// Number of active starts: the first start launches the loop thread, and only the stop
        /// that brings it from 1 to 0 cancels it.
        /// </summary>
        private int _vpsStreamCounter = 0;
        private string _serviceParameters = string.Empty;
        private string _vpsToken = null;
        private string _sourceCamera = null;
        private string _driverParameters = null;
        /// <summary>
        /// Filled from the VPSNODES entry of the driver parameters; GetVpsUri uses only the first
        /// element.
        /// </summary>
        private string[] _vpsServiceUrls = null;
        private Thread _vpsThread = null;
        private CancellationTokenSource _cancelVpsThread = null;
        /// <summary>
        /// Reset just before a new loop thread starts and set when VpsThread leaves its loop;
        /// start, stop and Dispose wait on it for up to 10 seconds.
        /// </summary>
        private ManualResetEvent _vpsThreadStopped = new ManualResetEvent(false);
        private WebSocketHandler _webSocketHandler;
        /// <summary>
        /// Set to Started before the send/receive thread begins, Running while the handler runs,
        /// and Stopped when the handler returns or CancelWebConnection is called; the pump and idle
        /// loops poll it to know when to stop.
        /// </summary>
        private SendReceiveThreadState _sendReceiveThreadState = SendReceiveThreadState.None;
        /// <summary>
        /// Keyed by metadata device index: key -1 receives media payloads, and the first other key
        /// in enumeration order receives metadata.
        /// </summary>
        private Dictionary<int, DataPipe> _dataPipes = new Dictionary<int, DataPipe>();

        /// <summary>
        /// Nominal reconnect delay in ms; it is the centre of the randomised delay and is also used
        /// directly as the poll interval while idling without a camera.
        /// </summary>
        private const int DelayBetweenVpsThreadLoopsAverage = 5000;
        private const int ShortWaitForWebsocketHandlerToConnect = 100;
        private const int MediumWaitForSourceCameraToBeDefined = 500;

        /// <summary>
        /// Attempt n sleeps n*1000 ms after failing, so ten failed attempts sleep 1+2+…+10 = 55 s
        /// in total, plus up to 3 s per Connect, before giving up.
        /// </summary>
        private const int MaxToolkitConnectionAttempts = 10;
        private const int DelayBetweenToolkitConnectionAttempts = 1000;

        const int MEDIADATA_DATAPIPE_INDEX = -1;
        /// <summary>
        /// Index of the byte that SendVideoToVps checks; frames whose byte at this index is nonzero
        /// are not forwarded.
        /// </summary>
        const byte FirstByteInGenericByteData = 0;

        /// <summary>
        /// Written into the toolkit XML as the token's update_key and passed again to
        /// UpdateConfiguration, so that a refreshed token replaces the same setting.
        /// </summary>
        private string _tokenUpdateKey = "token_key";
        /// <summary>
        /// Raised by VpsTokenChanged and cleared by the frame pump after it pushes the token to the
        /// toolkit.
        /// </summary>
        private bool _updateToolkitConfiguration = false;

        private InternalLogger _logger;

        /// <summary>
        /// -1 means no delay has been chosen yet; once chosen, the value stays the same for the
        /// life of the instance.
        /// </summary>
        private int _delayBetweenVpsThreadLoopsAverage = -1;

        /// <summary>
        /// Static, so all instances draw from one generator and pick different delays.
        /// </summary>
        private static Random _randomDelayBetweenVpsThreadLoop = new Random();

        /// <summary>
        /// Volatile because the VPS thread sets and clears it while the send/receive thread's
        /// finally block reads it to call Break.
        /// </summary>
        private volatile ILiveSourceToolkit _toolkit = null;
        /// <summary>
        /// A new GUID for each VpsThread run; it tags log lines and names the send/receive thread.
        /// </summary>
        private string _internalThreadId;

        private enum SendReceiveThreadState
        {
            None,
            Started,
            Running,
            Stopped
        }

        /// <summary>
        /// The handler and its MessageReceived subscription are created once here and reused across
        /// every reconnect.
        /// </summary>
        public VpsStream()
        {
            _logger = new InternalLogger();
            _webSocketHandler = new WebSocketHandler(_logger);
            _webSocketHandler.MessageReceived += WebSocketHandler_MessageReceived;
        }

        /// <summary>
        /// The device id and name are kept on the logger, so they prefix every log line this
        /// instance writes.
        /// </summary>
        public Guid DeviceId
        {
            get
            {
                return _logger.Id;
            }
            set
            {
                _logger.Id = value;
            }
        }
        public string DeviceName
        {
            get
            {
                return _logger.DeviceName;
            }
            set
            {
                _logger.DeviceName = value;
            }
        }

        /// <summary>
        /// When it is set and has a configuration, camera lookups go through it; otherwise a fixed
        /// host is used.
        /// </summary>
        internal UserContext UserContext { get; set; }

        /// <summary>
        /// When set, each WebSocket connect refreshes a JWT and sends it as a bearer Authorization
        /// header.
        /// </summary>
        internal IdentityServer.Common.Handlers.TokenCache AuthorizationServerTokenCache { get; set; }


        /// <summary>
        /// The first read picks a random value and caches it: 5000/100*20 = 1000, so Next(4000,
        /// 6000) returns 4000–5999 ms, because the upper bound is exclusive.
        /// </summary>
        private int DelayBetweenVpsThreadLoops
        {
            get
            {
                if (_delayBetweenVpsThreadLoopsAverage == -1)
                {
                    var percentTolerance = 20;
                    var minDelay = DelayBetweenVpsThreadLoopsAverage - (DelayBetweenVpsThreadLoopsAverage / 100 * percentTolerance);
                    var maxDelay = DelayBetweenVpsThreadLoopsAverage + (DelayBetweenVpsThreadLoopsAverage / 100 * percentTolerance);
                    _delayBetweenVpsThreadLoopsAverage = _randomDelayBetweenVpsThreadLoop.Next(minDelay, maxDelay);
                }
                return _delayBetweenVpsThreadLoopsAverage;
            }
        }

        /// <summary>
        /// Thread entry for the socket: it runs the handler over the current _wssClient until the
        /// handler returns. Because the method is async void, the thread itself ends at the first
        /// incomplete await, and the rest runs as a continuation. The finally block marks Stopped
        /// and calls Break on any connected toolkit, so the pump loop in RunLiveToolkit can see
        /// that the socket is gone.
        /// </summary>
        private async void SendReceiveThread()
        {
            _sendReceiveThreadState = SendReceiveThreadState.Running;
            try
            {
                await _webSocketHandler.HandleSocketCommunication(_wssClient);
            }
            finally
            {
                _sendReceiveThreadState = SendReceiveThreadState.Stopped;
                _toolkit?.Break();
            }
        }

        /// <summary>
        /// Retries by recursion. _toolkit is published only after Connect succeeds, so other
        /// threads never see an unconnected instance. A NotConnectedException deletes the instance,
        /// sleeps attempt*1000 ms (for example, 3000 ms after the third attempt) and tries again.
        /// Other exceptions propagate to RunLiveToolkit's catch. The method returns false once the
        /// attempt count passes ten.
        /// </summary>
        private bool ConnectToToolkit(ToolkitFactory toolkitFactory, string xml, int attempt = 1)
        {
            //In some installations the driver stops working after a certain amount of time.
            //After some logging it seems the toolkit .Connect() method enters in black hole state,
            //not throwing any exceptions no timeout.
            //To make sure it does not block forever we check the attempts counter.
            if (attempt > MaxToolkitConnectionAttempts)
            {
                _logger.LogError("{0} ConnectToToolkit max retries reached: {1}", _internalThreadId, MaxToolkitConnectionAttempts);
                return false;
            }

            //Keep a local reference to avoid setting a half configured toolkit to the public exposed _toolkit.
            ILiveSourceToolkit toolkit = null;  
            try
            {
                toolkit = toolkitFactory.CreateInstance(xml) as ILiveSourceToolkit;
                toolkit.Connect(TimeSpan.FromSeconds(3));
                _toolkit = toolkit;
                _logger.LogDebug("{0} ConnectToToolkit succeeded on {1}. attempt", _internalThreadId, attempt);
                return true;   // Connected
            }
            catch (NotConnectedException)  // took too long to connect, kill this toolkit instance and try again
            {
                //Make sure the failed toolkit non connected is deleted.
                if (toolkit != null)
                {
                    toolkitFactory.DeleteInstance(toolkit);
                }

                _logger.LogDebug("{0} ConnectToToolkit failed on {1}. attempt", _internalThreadId, attempt);
                Thread.Sleep(DelayBetweenToolkitConnectionAttempts * attempt);
                return ConnectToToolkit(toolkitFactory, xml, attempt + 1);
            }
        }

        /// <summary>
        /// Creates a toolkit factory that is disposed on exit, connects, starts the live stream and
        /// sends each frame while the socket is Running and the loop is not cancelled. Token
        /// updates are applied between frames. It returns false only when every connection attempt
        /// fails; errors during pumping are logged and it still returns true.
        /// </summary>
        private bool RunLiveToolkit(string xml)
        {
            using (ToolkitFactory toolkitFactory = new ToolkitFactory())
            {
                try
                {
                    if (!ConnectToToolkit(toolkitFactory, xml))
                    {
                        return false;
                    }
                    _toolkit.StartLiveStream();
                    while (_sendReceiveThreadState == SendReceiveThreadState.Running && !_cancelVpsThread.IsCancellationRequested)
                    {
                        if (_toolkit.GetLiveData(out IData data, fiveSeconds) == ILiveSourceToolkit.GetLiveStatus.Timeout)
                        {
                            _logger.LogError("{0} RunliveToolkit GetLiveData timed out.", _internalThreadId);
                            break;
                        }

                        // Checked again after the blocking GetLiveData call because the
                        // send/receive thread may have stopped while it waited.
                        if (_sendReceiveThreadState == SendReceiveThreadState.Stopped)
                        {
                            break;
                        }

                        SendVideoToVps(data);

                        // The token change is applied on this thread, which drives the toolkit;
                        // the token is copied under the lock so a concurrent VpsTokenChanged
                        // cannot tear the read.
                        if (_updateToolkitConfiguration)
                        {
                            string vpsTokenCopy;
                            lock (_vpsLock)
                            {
                                vpsTokenCopy = _vpsToken;
                            }

                            _toolkit.UpdateConfiguration(_tokenUpdateKey, vpsTokenCopy);
                            _updateToolkitConfiguration = false;
                        }
                    }
                }
                catch (NotConnectedException notConnectedException)
                {
                    _logger.LogError("{0}  RunLiveToolkit - {1} - Toolkit Not Connected: {2}", _internalThreadId,
                        nameof(RunLiveToolkit), notConnectedException.Message);
                }
                catch (OperationCanceledException operationCanceledException)
                {
                    _logger.LogError("{0}  RunLiveToolkit - {1} - Canceled: {2}", _internalThreadId, nameof(RunLiveToolkit),
                        operationCanceledException.Message);
                }
                catch (Exception exception)
                {
                    _logger.LogError("{0}  RunLiveToolkit - {1} - Error: {2}", _internalThreadId, nameof(RunLiveToolkit),
                        exception.Message);
                    if (exception.InnerException != null)
                    {
                        var dummy = exception.InnerException.InnerException;
                    }
                }
                finally
                {
                    // If the socket is still running when the pump ends (for example, after a
                    // timeout), it is cancelled, so the send/receive thread ends and VpsThread
                    // moves on to reconnect.
                    if (_sendReceiveThreadState == SendReceiveThreadState.Running)
                    {
                        CancelWebConnection();
                    }

                    // Teardown stops the stream, disconnects and deletes the instance through the
                    // same factory before the using block disposes that factory.
                    if (_toolkit != null)
                    {
                        var toolkit = _toolkit;
                        _toolkit = null; // Set to null to avoid NotConnectedException
                        toolkit.StopLiveStream();
                        toolkit.Disconnect();
                        toolkitFactory.DeleteInstance(toolkit);
                        toolkit = null;
                    }
                    _logger.LogDebug("{0}  RunLiveToolkit ends - {1} - {2}", _internalThreadId, nameof(RunLiveToolkit),
                        nameof(WebSocketHandler.CancelWebSocketConnection));
                }
            }
            return true;
        }

        /// <summary>
        /// Main loop until cancellation. Each pass copies the settings, resolves the recording
        /// server, replaces the socket, starts the send/receive thread, waits for the handler to
        /// connect and sends the parameters, then pumps frames or idles. After every pass that was
        /// not cancelled, the pipes get an error and the loop waits the randomised delay. The
        /// stopped event is set when the loop exits. Because the method is async void, that can
        /// happen on a continuation thread rather than on the thread that was started.
        /// </summary>
        private async void VpsThread()
        {
            _internalThreadId = Guid.NewGuid().ToString("D", System.Globalization.CultureInfo.InvariantCulture);
            while (!_cancelVpsThread.IsCancellationRequested)
            {
                try
                {
                    string mvsParameters = string.Empty;
                    string vpsToken, sourceCamera;
                    // The values are copied together so one pass uses a consistent set; changes
                    // made meanwhile take effect on the next pass.
                    lock (_vpsLock)
                    {
                        mvsParameters = _serviceParameters;
                        vpsToken = _vpsToken;
                        sourceCamera = _sourceCamera;
                    }

                    string toolkitXML = string.Empty;
                    // N/A appears only in the send/receive thread's name when no camera is set.
                    string recordingServer = "N/A";

                    // With no camera, no toolkit XML is built, and the pass only keeps the socket
                    // open with the service parameters.
                    if (!string.IsNullOrEmpty(sourceCamera))
                    {
                        recordingServer = ReturnRecordingServerForCamera(sourceCamera);
                        // The camera is unknown to the configuration: the pipes get
                        // NoDataException, and the pass restarts after the delay without opening a
                        // socket.
                        if (string.IsNullOrEmpty(recordingServer))
                        {
                            SetErrorState();
                            await Task.Delay(DelayBetweenVpsThreadLoops, _cancelVpsThread.Token);
                            continue;
                        }
                        toolkitXML = UseImageSourceToolkit(vpsToken, recordingServer, sourceCamera);
                    }

                    // The previous pass's socket is disposed before its replacement is opened.
                    if (_wssClient != null)
                    {
                        _wssClient.Dispose();
                        _wssClient = null;
                    }

                    _wssClient = await GetConnectedWebSocket(GetVpsUri(), _cancelVpsThread.Token);
                    // Started is set before the thread runs; the thread itself switches the state
                    // to Running.
                    _sendReceiveThreadState = SendReceiveThreadState.Started;
                    var sendReceiveThread = new Thread(SendReceiveThread);
                    sendReceiveThread.Name = $"VPS Camera Thread {_internalThreadId} {recordingServer}";
                    sendReceiveThread.Start();
                    // Polls every 100 ms with no time limit; only cancellation ends the wait
                    // early.
                    while (!_webSocketHandler.IsConnected && !_cancelVpsThread.IsCancellationRequested) // wait until WebSocketHandler has used the wssClient
                        await Task.Delay(ShortWaitForWebsocketHandlerToConnect);
                    SendServiceParametersToVps(mvsParameters);
                    // Without toolkit XML, the loop polls every 5000 ms until the socket stops,
                    // for example after a configuration change or a stop.
                    if (string.IsNullOrEmpty(toolkitXML))
                    {
                        //wait for camera to be set
                        while (_sendReceiveThreadState == SendReceiveThreadState.Running && !_cancelVpsThread.IsCancellationRequested)
                        {
                            await Task.Delay(DelayBetweenVpsThreadLoopsAverage, _cancelVpsThread.Token);
                        }
                        // Reached after cancellation while the socket still runs; cancelling it
                        // lets the send/receive thread finish.
                        if (_sendReceiveThreadState == SendReceiveThreadState.Running)
                            CancelWebConnection();
                    }
                    else
                    {
                        RunLiveToolkit(toolkitXML);
                    }
                }
                catch (Exception e)
                {
                    // Also catches the OperationCanceledException that the idle Task.Delay throws
                    // on stop, and FormatException from a camera string that is not a GUID.
                    _logger?.LogError("{0}  VpsThread - {1} - Error: {2}", _sourceCamera, nameof(VpsThread), e.Message);
                }

                try
                {
                    // The delay occures again if we could not connect or if the camera was set, but only until next camera-setting
                    // We all the time have a delay between VPS connect attemps, otherwise we could end up hammering the VPS, if something goes wrong.
                    if (!_cancelVpsThread.IsCancellationRequested)
                    {
                        // The pipes receive NoDataException after every pass that was not
                        // cancelled, including passes that ended normally, so consumers see that
                        // there is no data during the reconnect gap.
                        SetErrorState();
                        await Task.Delay(DelayBetweenVpsThreadLoops, _cancelVpsThread.Token);
                    }
                }
                catch (OperationCanceledException) { }
            }
            _vpsThreadStopped.Set();
        }

        /// <summary>
        /// Puts a NoDataException with an empty message into every registered pipe, under the lock
        /// so the pipe set cannot change mid-loop.
        /// </summary>
        private void SetErrorState()
        {
            lock (_vpsLock)
            {
                foreach (var dataPipe in _dataPipes)
                {
                    dataPipe.Value.PutException(new NoDataException(""));
                }
            }
        }

        /// <summary>
        /// Without a user context, returns the fixed host "localhost:5001". Otherwise it parses the
        /// camera string as a GUID (a FormatException reaches VpsThread's catch), refreshes the
        /// camera configuration and returns the camera server's URI as a string. It returns an
        /// empty string when the camera is not found, which the caller treats as an error.
        /// </summary>
        private string ReturnRecordingServerForCamera(string sourceCamera)
        {
            var recordingServerName = "localhost:5001";
            if (UserContext != null && UserContext.Configuration != null)
            {
                Guid cameraID = new Guid(sourceCamera);
                UserContext.Configuration.RefreshConfiguration(Kind.Camera);
                var camera = UserContext.Configuration.GetItem(cameraID, Kind.Camera);
                if (camera == null)
                    return string.Empty;

                recordingServerName = camera.FQID.ServerId.Uri.ToString();
            }
            return recordingServerName;
        }

        /// <summary>
        /// Virtual so it can be overridden. A zero KeepAliveInterval disables the client's
        /// keep-alive pings. ConnectAsync observes the loop's cancellation token. VpsThread owns
        /// the returned socket and disposes it on the next pass, and Dispose disposes the last one.
        /// </summary>
        protected internal virtual async Task<WebSocket> GetConnectedWebSocket(Uri uri, CancellationToken cancellationToken)
        {
            var clientWebSocket = new ClientWebSocket();
            clientWebSocket.Options.KeepAliveInterval = TimeSpan.Zero;

            // JWT authentication token support used by VMS Web Server
            if (AuthorizationServerTokenCache != null)
            {
                var jwtToken = await AuthorizationServerTokenCache.RefreshToken().ConfigureAwait(false);
                clientWebSocket.Options.SetRequestHeader("Authorization", "Bearer " + jwtToken.RawData);
            }

            await clientWebSocket.ConnectAsync(uri, cancellationToken);
            return clientWebSocket;
        }

        /// <summary>
        /// Builds the source-toolkit configuration by string concatenation: video media, the
        /// recording server URI, the camera id, a token whose update_key matches _tokenUpdateKey so
        /// later refreshes reach it, and no initial image.
        /// </summary>
        private string UseImageSourceToolkit(string initialToken, string recServerHost, string cameraGuid)
        {
            var xml = new StringBuilder();
            xml.Append("<toolkit type='source'>");
            xml.Append("<provider>is</provider><config><media_type>VIDEO</media_type><server_uri>");
            xml.Append(recServerHost);
            xml.Append("</server_uri><device_id>");
            xml.Append(cameraGuid);
            xml.Append("</device_id><authorization method='token'><token update_key='");
            xml.Append(_tokenUpdateKey);
            xml.Append("'>");
            xml.Append(initialToken);
            xml.Append("</token></authorization>");
            xml.Append("<sendinitialimage>no</sendinitialimage>");
            xml.Append("</config></toolkit>");

            return xml.ToString();
        }

        private Uri GetVpsUri()
        {
            Uri vpsUri = new Uri("wss://localhost:5001/gstreamer/pipelines");
            if (_vpsServiceUrls != null && _vpsServiceUrls.Count() > 0)
            {
                vpsUri = new Uri(_vpsServiceUrls[0]);
            }

            string scheme = "wss";
            if (vpsUri.Scheme == "http" || vpsUri.Scheme == "ws")
            {
                scheme = "ws";
            }

            UriBuilder vpsUriBuilder = new UriBuilder(scheme, vpsUri.Host, vpsUri.Port, vpsUri.PathAndQuery);
            return vpsUriBuilder.Uri;
        }

        private void SendServiceParametersToVps(string serviceParameters)
        {
            var msg = new MessageConfiguration(serviceParameters);
            _webSocketHandler.SendMessage(msg);
        }

        /// <summary>
        /// Only frames whose first byte is 0 are sent; the whole buffer, including that byte, goes
        /// into the media message.
        /// </summary>
        private void SendVideoToVps(IData data)
        {
            if (data.GetData()[FirstByteInGenericByteData] != 0)
            { // only handle DRARIVELDataTypes.RawData
                return;
            }
            var msg = new MessageMedia(data.GetData());
            _webSocketHandler.SendMessage(msg);
        }

        /// <summary>
        /// Marks Stopped first so the pump and idle loops exit even when the handler has not
        /// connected, and only then cancels a connected socket. Public methods call it under the
        /// lock; the worker threads call it without the lock.
        /// </summary>
        private void CancelWebConnection()
        {
            _sendReceiveThreadState = SendReceiveThreadState.Stopped;
            if (_webSocketHandler != null && _webSocketHandler.IsConnected)
            {
                _webSocketHandler.CancelWebSocketConnection();
            }
        }
        /// <summary>
        /// Virtual so it can be overridden. A null pipe is ignored. The milliseconds since the Unix
        /// epoch become a UTC DateTime; for example, 1500 becomes the epoch plus 1.5 s. The bytes
        /// are wrapped in a JSON ONVIF metadata packet stamped with the pipe's sequence number, and
        /// the wrapper buffer is disposed after PutData.
        /// </summary>
        protected internal virtual void PutDataToPipe(ulong msInUnixTime, DataPipe pipe, byte[] data)
        {
            if (pipe == null)
                return;
            // Convert unix time into .NET DateTime
            DateTime timestampDateTimeUTC = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(msInUnixTime);
            using (var bb = new ReadOnlySharedBuffer(data))
            {
                var metaDataStreamPacket = GenericMetaDataHelpers.CreateMetaDataStreamPacket(timestampDateTimeUTC, pipe.SequenceNumber, GenericMetaDataStreamPacketTypes.JsonOnvif, bb);
                pipe.PutData(metaDataStreamPacket);
            }
        }

        /// <summary>
        /// Runs on the socket handler's side; message types other than Media and Metadata are
        /// ignored.
        /// </summary>
        private void WebSocketHandler_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            switch (e.Message.Header.MessageType)
            {
                case MessageBase.MessageType.Media:
                    WebSocketHandler_MediaMessageReceived(e.Message as MessageMedia);
                    break;
                case MessageBase.MessageType.Metadata:
                    WebSocketHandler_MetadataMessageReceived(e.Message as MessageMetadata);
                    break;
            }
        }

        /// <summary>
        /// Empty metadata is dropped. When no non-media pipe exists, FirstOrDefault yields a
        /// default pair with a null Value, and nothing is delivered.
        /// </summary>
        private void WebSocketHandler_MetadataMessageReceived(MessageMetadata metadata)
        {
            if (metadata.Data == null || metadata.Data.Length == 0)
            {
                return;
            }
            //Only pass on actual metadata. There are updates to the metadataconfiguration send as metadata(?) which we simply discard (notably new replication events)
            KeyValuePair<int, DataPipe> dp;
            lock (_vpsLock)
            {
                dp = _dataPipes.FirstOrDefault(d => d.Key != MEDIADATA_DATAPIPE_INDEX);
            }
            if (dp.Value != null)
            {
                PutDataToPipe(metadata.TimeStamp, dp.Value, metadata.Data);
            }
        }
        /// <summary>
        /// A null message, an empty payload or a missing media pipe (key -1) drops the media.
        /// </summary>
        private void WebSocketHandler_MediaMessageReceived(MessageMedia media)
        {
            if (media is null)
            {
                return;
            }
            DataPipe mediaPipe;
            lock (_vpsLock)
            {
                _dataPipes.TryGetValue(MEDIADATA_DATAPIPE_INDEX, out mediaPipe);
            }
            if (media.Payload != null && media.Payload.Length > 0 && mediaPipe != null)
            {
                var data = new ReadOnlySharedBuffer(media.Payload, media.Payload.Length);
                mediaPipe.PutData(data);
            }
        }

        #region Public methods

        /// <summary>
        /// Resources have been allocated, set up ready to start live stream(s)
        /// </summary>
        /// <param name="metadataDeviceIndex">device index</param>
        /// <param name="dataPipe">data pipe</param>
        public void StartVpsLiveStream(int metadataDeviceIndex, DataPipe dataPipe)
        {
            // The whole method runs under _vpsLock, including the wait of up to 10 seconds below.
            _logger.LogDebug("{0}  VPS - {1} - Device Index: {2}", _sourceCamera, nameof(StartVpsLiveStream), metadataDeviceIndex);

            lock (_vpsLock)
            {
                // After a stop has cancelled the loop, this waits for that thread's exit signal,
                // so two loops do not run at once.
                if (_cancelVpsThread != null && _cancelVpsThread.IsCancellationRequested && _vpsThread != null)
                {
                    _vpsThreadStopped.WaitOne(10000); // Wait in case VPS is currently stopping
                }

                //add/replace the datapipe for this metadata or platform data
                _dataPipes[metadataDeviceIndex] = dataPipe;

                // Later starts only count; for example, three starts leave the counter at 3 with
                // one loop thread.
                if (_vpsStreamCounter > 0)
                {
                    _vpsStreamCounter++;
                    return;
                }

                // Reset before the new thread starts, so a later wait sees this thread's exit and
                // not the previous one.
                _vpsThreadStopped.Reset();

                if (_cancelVpsThread != null)
                {
                    _cancelVpsThread.Dispose();
                    _cancelVpsThread = null;
                }
                _cancelVpsThread = new CancellationTokenSource();
                _vpsThread = new Thread(VpsThread);
                _vpsThread.Name = $"VPS Primary Thread - {_sourceCamera}";
                _vpsThread.Start();

                _vpsStreamCounter = 1;
            }
        }
        public void StopVpsLiveStream(int metadataDeviceIndex)
        {
            // Every call removes its pipe, but only the call that takes the counter from 1 (or
            // from 0) cancels the loop and the socket; for example, a counter of 2 drops to 1 and
            // the loop continues.
            _logger.LogDebug("{0}  VPS - {1} - Device Index: {2}", _sourceCamera, nameof(StopVpsLiveStream), metadataDeviceIndex);

            lock (_vpsLock)
            {
                if (_vpsStreamCounter > 1)
                {
                    _vpsStreamCounter--;
                }
                else
                {
                    _cancelVpsThread?.Cancel();
                    CancelWebConnection();
                    _vpsStreamCounter = 0;
                }
                _dataPipes.Remove(metadataDeviceIndex);
            }
            // The wait happens outside the lock, so the loop thread can still take the lock while
            // it finishes.
            if (_vpsStreamCounter == 0 && _vpsThread != null)
            {
                _vpsThreadStopped.WaitOne(10000);
                lock (_vpsLock)
                {
                    Monitor.PulseAll(_vpsLock);
                }
            }
        }
        public void UpdateVpsLiveStream(int metadataDeviceIndex, DataPipe dataPipe)
        {
            // Replaces the pipe, or removes it when given null; the stream counter and the loop
            // thread are untouched.
            _logger.LogDebug("{0}  VPS - {1} - Device Index: {2}", _sourceCamera, nameof(UpdateVpsLiveStream), metadataDeviceIndex);
            lock (_vpsLock)
            {
                if (dataPipe != null)
                {
                    _dataPipes[metadataDeviceIndex] = dataPipe;
                }
                else
                {
                    _dataPipes.Remove(metadataDeviceIndex);
                }
            }
        }


        public void VpsTokenChanged(string token)
        {
            // The token is masked as *** in the log. The flag makes the pump push the token after
            // its next frame, and a later pass uses it in the toolkit XML.
            _logger.LogDebug("{0}  VPS - {1} - Token: {2}", _sourceCamera, nameof(VpsTokenChanged), string.IsNullOrEmpty(token) ? string.Empty : "***");
            lock (_vpsLock)
            {
                _updateToolkitConfiguration = true;
                _vpsToken = token;
            }
        }

        // Configuration change
        public void ServiceParametersChanged(string serviceParameters)
        {
            // The new parameters reach the service only through a reconnect: cancelling the
            // connection ends the current pass, and the next pass copies and sends them.
            _logger.LogInfo("{0}  VPS - {1} - Configuration: {2}", _sourceCamera, nameof(ServiceParametersChanged), string.IsNullOrEmpty(serviceParameters) ? string.Empty : serviceParameters);
            lock (_vpsLock)
            {
                _serviceParameters = serviceParameters;
                CancelWebConnection();
            }
        }

        public void SourceCameraChanged(string sourceCamera)
        {
            // Null becomes an empty string, and the value is passed to the handler as well. The
            // current pass is not ended here; the loop reads the camera at its next snapshot.
            _logger.LogInfo("{0}  VPS - {1} - Source: {2}", _sourceCamera, nameof(SourceCameraChanged), string.IsNullOrEmpty(sourceCamera) ? string.Empty : sourceCamera);
            lock (_vpsLock)
            {
                _sourceCamera = sourceCamera ?? string.Empty;
                if (_webSocketHandler != null)
                {
                    _webSocketHandler.SourceCamera = _sourceCamera;
                }
            }
        }

        public void DriverParametersChanged(string driverParameters)
        {
            _logger.LogInfo("{0}  VPS - {1} - Parameters: {2}", _sourceCamera, nameof(DriverParametersChanged), string.IsNullOrEmpty(driverParameters) ? string.Empty : driverParameters);
            if (driverParameters == null)
                return;
            lock (_vpsLock)
            {
                _driverParameters = driverParameters;
            }
            // Find the VpsNode parameter
            var driverParams = _driverParameters.Split(';');
            List<string> vpsUrls = new List<string>();
            foreach (var param in driverParams)
            {
                var keyValue = param.Split(',');
                if (keyValue[0].Equals("VPSNODES"))
                {
                    for (int i = 1; i < keyValue.Count(); i++)
                    {
                        vpsUrls.Add(keyValue[i]);
                    }
                }
            }
            _vpsServiceUrls = vpsUrls.ToArray();
            CancelWebConnection(); // Force a new connection
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// The finalizer path does nothing. The method stops once per registered key, then calls
        /// stop with key -1 until the counter reaches zero. This covers repeated starts on one key;
        /// for example, two starts on key 5 leave one key, whose stop brings the counter to 1, and
        /// the extra call brings it to 0. Only then are the event, socket, token source and handler
        /// disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;

            foreach (var key in _dataPipes.Keys.ToList())
            {
                StopVpsLiveStream(key);
            }
            while (_vpsStreamCounter > 0)
            {
                StopVpsLiveStream(MEDIADATA_DATAPIPE_INDEX);
            }

            _vpsThreadStopped.Dispose();

            if (_wssClient != null)
            {
                _wssClient.Dispose();
            }

            if (_cancelVpsThread != null)
            {
                _cancelVpsThread.Dispose();
            }
            _webSocketHandler.Dispose();
        }

        ~VpsStream()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Wraps the static "DeviceHandling" logger and writes every entry in the form "id  name
    /// entry". The formatted overloads first format with the invariant culture and then pass the
    /// result as a single argument.
    /// </summary>
    public class InternalLogger : Diagnostics.Logging.ILog
    {
        private static readonly Diagnostics.Logging.ILog _logger = Diagnostics.Logging.LogManager.GetLogger("DeviceHandling");
        private const String _logFormat = "{0}  {1}  {2}";

        //  DeviceId and DeviceName used for diagnostics purposes.
        public Guid Id
        {
            get;
            set;
        }
        public string DeviceName
        {
            get;
            set;
        }
        /// <summary>
        /// The id and name start as Guid.Empty and an empty string until VpsStream sets them.
        /// </summary>
        public InternalLogger()
        {
            Id = Guid.Empty;
            DeviceName = string.Empty;
        }
        public bool IsDebugEnabled
        {
            get
            {
                return _logger.IsDebugEnabled;
            }
        }

        public bool IsInfoEnabled
        {
            get
            {
                return _logger.IsInfoEnabled;
            }
        }

        public bool IsWarningEnabled
        {
            get
            {
                return _logger.IsWarningEnabled;
            }
        }

        public bool IsErrorEnabled
        {
            get
            {
                return _logger.IsErrorEnabled;
            }
        }

        public void Flush()
        {
            _logger.Flush();
        }
        public void LogDebug(string entry)
        {
            _logger.LogDebug(_logFormat, Id.ToString(), DeviceName, entry);
        }
        public void LogDebug(string entryFormat, params object[] args)
        {
            // Formatting happens even when debug output is disabled, and mismatched placeholders
            // throw FormatException. Braces in the result are passed as an argument, so they are
            // not parsed as a format again.
            entryFormat = string.Format(System.Globalization.CultureInfo.InvariantCulture, entryFormat, args);
            _logger.LogDebug(_logFormat, Id.ToString(), DeviceName, entryFormat);
        }

        public void LogError(string entry)
        {
            _logger.LogError(_logFormat, Id.ToString(), DeviceName, entry);
        }

        public void LogError(string entryFormat, params object[] args)
        {
            entryFormat = string.Format(System.Globalization.CultureInfo.InvariantCulture, entryFormat, args);
            _logger.LogError(_logFormat, Id.ToString(), DeviceName, entryFormat);
        }

        public void LogInfo(string entry)
        {
            _logger.LogInfo(_logFormat, Id.ToString(), DeviceName, entry);
        }

        public void LogInfo(string entryFormat, params object[] args)
        {
            entryFormat = string.Format(System.Globalization.CultureInfo.InvariantCulture, entryFormat, args);
            _logger.LogInfo(_logFormat, Id.ToString(), DeviceName, entryFormat);
        }

        public void LogWarning(string entry)
        {
            _logger.LogWarning(_logFormat, Id.ToString(), DeviceName, entry);
        }

        public void LogWarning(string entryFormat, params object[] args)
        {
            entryFormat = string.Format(System.Globalization.CultureInfo.InvariantCulture, entryFormat, args);
            _logger.LogWarning(_logFormat, Id.ToString(), DeviceName, entryFormat);
        }
    }
}
