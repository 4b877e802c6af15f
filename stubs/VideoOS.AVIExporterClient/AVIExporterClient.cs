// Stand-in for the media export engine (the native AVI/JPEG exporter behind VideoOS.AVIExporterClient
// and VideoOS.ExportClient), which is not available here. It is not rebuilt: a client reaches the
// recorder's address over TCP and nothing more, it holds no recordings (no frame is found) and it has
// no AVI codecs installed. Only the members AviGen calls.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using VideoOS.ExportClient;

namespace VideoOS.ExportClient
{
    public enum ErrorCode
    {
        NoError,
        ConnectionFailed,
        NoRecordings,
        CodecNotAvailable
    }
}

namespace VideoOS.AVIExporterClient
{
    public static class ManagedWrapper
    {
        /// <summary>Initializes the native engine; here there is nothing to start.</summary>
        public static void minitialize() { }
    }

    public class CameraUserRights
    {
        public CameraUserRights(bool live, bool playback, bool exportAvi, bool exportJpeg, bool exportDatabase, bool audio, bool sequences)
        {
        }
    }

    public class UserRights
    {
        public UserRights(bool playback, bool export) { }
    }

    public class CameraConfiguration
    {
        public CameraConfiguration(Uri recorderUri, Guid deviceId, object credentials, string token, object proxy,
            DateTime validFrom, DateTime validTo, string name, double rotation, CameraUserRights rights,
            object privacyMask, object dewarping, object overlay)
        {
            RecorderUri = recorderUri;
            DeviceId = deviceId;
            Token = token;
            Name = name;
        }

        public Uri RecorderUri { get; }
        public Guid DeviceId { get; }
        public string Token { get; }
        public string Name { get; }
    }

    public class AudioDeviceConfiguration
    {
        public AudioDeviceConfiguration(Uri recorderUri, Guid deviceId, string token, object proxy,
            DateTime validFrom, DateTime validTo, string name, UserRights rights)
        {
            RecorderUri = recorderUri;
            DeviceId = deviceId;
            Token = token;
        }

        public Uri RecorderUri { get; }
        public Guid DeviceId { get; }
        public string Token { get; }
    }

    public class AVICodec
    {
        public uint FourCC { get; set; }
        public string Description { get; set; }
        public bool QualityOptionAvailable { get; set; }
        public bool UseQuality { get; set; }
        public int Quality { get; set; }
        public bool KeyFrameIntervalOptionAvailable { get; set; }
        public bool UseKeyFrameInterval { get; set; }
        public int KeyFrameInterval { get; set; }
        public bool BytesPerSecondOptionAvailable { get; set; }
        public bool UseBytesPerSecond { get; set; }
        public int BytesPerSecond { get; set; }
        public byte[] CompressorOptions { get; set; }
    }

    internal static class Recorder
    {
        /// <summary>True when the recorder's address accepts a TCP connection within two seconds.</summary>
        internal static bool Reachable(Uri recorderUri)
        {
            if (recorderUri == null)
                return false;
            using (var client = new TcpClient())
            {
                try
                {
                    return client.ConnectAsync(recorderUri.Host, recorderUri.Port).Wait(2000) && client.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }

    public class ImageExportClient : IDisposable
    {
        private bool _connected;

        public bool Connect(CameraConfiguration cameraConfiguration)
        {
            _connected = Recorder.Reachable(cameraConfiguration?.RecorderUri);
            return _connected;
        }

        /// <summary>No recordings are kept, so no frame is found.</summary>
        public bool MoveAtOrAfter(DateTime time) => false;

        public bool GetCurrentImageJPEG(ref byte[] buffer) => false;

        public void GetCurrentTimeStamp(ref ValueType timeStamp) { }

        public void Disconnect() { _connected = false; }

        public void Dispose() { Disconnect(); }
    }

    public class AVIExportClient : IDisposable
    {
        private ErrorCode _lastError = ErrorCode.NoError;
        private string _lastErrorDescription = string.Empty;

        /// <summary>The installed codecs that take the frame size: none here.</summary>
        public AVICodec[] GetPossibleVideoCodecs(uint width, uint height) => new AVICodec[0];

        public bool OpenVideoStream(uint framerate, uint width, uint height, CameraConfiguration cameraConfiguration)
            => Open(cameraConfiguration?.RecorderUri);

        public bool OpenAudioStream(int channels, int samplesPerSecond, int bitsPerSample,
            List<AudioDeviceConfiguration> audioDevices, double[] volume)
        {
            bool opened = false;
            foreach (var device in audioDevices)
                opened |= Open(device.RecorderUri);
            return opened;
        }

        public void SetIncludeTimeStamp(bool include) { }

        /// <summary>No recordings are kept, so there is nothing to export.</summary>
        public bool StartExport(AVICodec codec, DateTime startTimeUtc, DateTime endTimeUtc, string fileName)
        {
            SetError(ErrorCode.NoRecordings, "No recordings between " + startTimeUtc.ToString("o") + " and " + endTimeUtc.ToString("o"));
            return false;
        }

        public uint QueryProgress() => 100;

        public ErrorCode GetLastErrorCode() => _lastError;

        public string GetLastErrorDescription() => _lastErrorDescription;

        public void CloseVideoStream() { }

        public void CloseAudioStream() { }

        public void Dispose() { }

        private bool Open(Uri recorderUri)
        {
            if (Recorder.Reachable(recorderUri))
                return true;
            SetError(ErrorCode.ConnectionFailed, "Cannot reach recorder " + recorderUri);
            return false;
        }

        private void SetError(ErrorCode code, string description)
        {
            _lastError = code;
            _lastErrorDescription = description;
        }
    }
}
