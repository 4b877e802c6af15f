// Stand-in for the media export engine (the native AVI/JPEG exporter behind VideoOS.AVIExporterClient
// and VideoOS.ExportClient) and for the recordings it reads, which are not available here. A client
// reaches the recorder's address over TCP; the recorder's footage of a device is the folder
// %AVIEXPORT_RECORDINGS%/<device id>/ of JPEG frames, each recorded at its file's last write time (UTC).
// It offers one codec, Motion JPEG (MJPG), and writes it into an AVI file itself; it holds no audio
// and draws no time stamps. Only the members AviGen calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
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

    internal sealed class RecordedFrame
    {
        internal string Path;
        internal DateTime TimeUtc;
    }

    internal static class Recordings
    {
        internal const string FolderVariable = "AVIEXPORT_RECORDINGS";

        /// <summary>The device's JPEG frames in time order; none when the setting or the device's folder is missing.</summary>
        internal static List<RecordedFrame> Of(Guid deviceId)
        {
            var folder = Environment.GetEnvironmentVariable(FolderVariable);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(System.IO.Path.Combine(folder, deviceId.ToString())))
                return new List<RecordedFrame>();
            return Directory.GetFiles(System.IO.Path.Combine(folder, deviceId.ToString()))
                .Where(f => f.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase))
                .Select(f => new RecordedFrame { Path = f, TimeUtc = File.GetLastWriteTimeUtc(f) })
                .OrderBy(f => f.TimeUtc).ToList();
        }

        /// <summary>Times read from the job file may come as local times; the recordings are in UTC.</summary>
        internal static DateTime Utc(DateTime time) => time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : time;
    }

    public class ImageExportClient : IDisposable
    {
        private bool _connected;
        private List<RecordedFrame> _frames = new List<RecordedFrame>();
        private RecordedFrame _current;

        public bool Connect(CameraConfiguration cameraConfiguration)
        {
            _connected = Recorder.Reachable(cameraConfiguration?.RecorderUri);
            _frames = _connected ? Recordings.Of(cameraConfiguration.DeviceId) : new List<RecordedFrame>();
            _current = null;
            return _connected;
        }

        /// <summary>Moves to the first recorded frame at or after the time; false when there is none.</summary>
        public bool MoveAtOrAfter(DateTime time)
        {
            var utc = Recordings.Utc(time);
            _current = _frames.FirstOrDefault(f => f.TimeUtc >= utc);
            return _current != null;
        }

        public bool GetCurrentImageJPEG(ref byte[] buffer)
        {
            if (_current == null)
                return false;
            buffer = File.ReadAllBytes(_current.Path);
            return true;
        }

        public void GetCurrentTimeStamp(ref ValueType timeStamp)
        {
            if (_current != null)
                timeStamp = _current.TimeUtc;
        }

        public void Disconnect() { _connected = false; _frames = new List<RecordedFrame>(); _current = null; }

        public void Dispose() { Disconnect(); }
    }

    public class AVIExportClient : IDisposable
    {
        private ErrorCode _lastError = ErrorCode.NoError;
        private string _lastErrorDescription = string.Empty;
        private CameraConfiguration _video;
        private uint _framerate, _width, _height;
        private uint _progress;

        /// <summary>"MJPG" read as a little-endian FourCC.</summary>
        internal const uint Mjpg = 0x47504A4D;

        /// <summary>The codecs that take the frame size: Motion JPEG, which this engine writes itself.</summary>
        public AVICodec[] GetPossibleVideoCodecs(uint width, uint height) => new[]
        {
            new AVICodec { FourCC = Mjpg, Description = "Motion JPEG", QualityOptionAvailable = true, UseQuality = true, Quality = 75, CompressorOptions = new byte[0] }
        };

        public bool OpenVideoStream(uint framerate, uint width, uint height, CameraConfiguration cameraConfiguration)
        {
            if (!Open(cameraConfiguration?.RecorderUri))
                return false;
            _video = cameraConfiguration;
            _framerate = framerate;
            _width = width;
            _height = height;
            return true;
        }

        public bool OpenAudioStream(int channels, int samplesPerSecond, int bitsPerSample,
            List<AudioDeviceConfiguration> audioDevices, double[] volume)
        {
            bool opened = false;
            foreach (var device in audioDevices)
                opened |= Open(device.RecorderUri);
            return opened;
        }

        public void SetIncludeTimeStamp(bool include) { }

        /// <summary>
        /// Writes the video stream's recorded frames between the two times as a Motion JPEG AVI: one frame per tick of
        /// the frame rate, each the newest recorded frame at or before the tick (the first one before any), scaled to
        /// the stream's size. Audio is not recorded here, so an export without video finds no recordings.
        /// </summary>
        public bool StartExport(AVICodec codec, DateTime startTimeUtc, DateTime endTimeUtc, string fileName)
        {
            _progress = 0;
            var start = Recordings.Utc(startTimeUtc);
            var end = Recordings.Utc(endTimeUtc);
            var frames = _video == null ? new List<RecordedFrame>()
                : Recordings.Of(_video.DeviceId).Where(f => f.TimeUtc >= start && f.TimeUtc <= end).ToList();
            if (frames.Count == 0)
            {
                SetError(ErrorCode.NoRecordings, "No recordings between " + startTimeUtc.ToString("o") + " and " + endTimeUtc.ToString("o"));
                return false;
            }
            if (codec == null || codec.FourCC != Mjpg)
            {
                SetError(ErrorCode.CodecNotAvailable, "Codec not available");
                return false;
            }

            var ticks = Math.Max(1, (int)Math.Ceiling((end - start).TotalSeconds * _framerate));
            var encoded = new Dictionary<RecordedFrame, byte[]>();
            var chunks = new List<byte[]>();
            for (int i = 0; i < ticks; i++)
            {
                var at = start + TimeSpan.FromTicks(TimeSpan.TicksPerSecond * i / _framerate);
                var frame = frames.LastOrDefault(f => f.TimeUtc <= at) ?? frames[0];
                if (!encoded.TryGetValue(frame, out var jpeg))
                    encoded[frame] = jpeg = Encode(frame.Path, codec.UseQuality ? codec.Quality : 75);
                chunks.Add(jpeg);
            }
            AviWriter.WriteMjpeg(fileName, _width, _height, _framerate, chunks);
            _progress = 100;
            return true;
        }

        public uint QueryProgress() => _progress;

        public ErrorCode GetLastErrorCode() => _lastError;

        public string GetLastErrorDescription() => _lastErrorDescription;

        public void CloseVideoStream() { _video = null; }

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

        /// <summary>The recorded JPEG drawn at the stream's size and encoded again at the codec's quality (0-100).</summary>
        private byte[] Encode(string path, int quality)
        {
            using (var source = Image.FromFile(path))
            using (var bitmap = new Bitmap((int)_width, (int)_height))
            using (var parameters = new EncoderParameters(1))
            using (var output = new MemoryStream())
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.DrawImage(source, 0, 0, (int)_width, (int)_height);
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Min(100, Math.Max(0, quality)));
                bitmap.Save(output, ImageCodecInfo.GetImageEncoders().First(e => e.FormatID == ImageFormat.Jpeg.Guid), parameters);
                return output.ToArray();
            }
        }
    }

    /// <summary>Writes a RIFF AVI file with one Motion JPEG video stream (one JPEG per frame) and its idx1 index.</summary>
    internal static class AviWriter
    {
        internal static void WriteMjpeg(string fileName, uint width, uint height, uint framerate, IList<byte[]> frames)
        {
            var count = (uint)frames.Count;
            var largest = (uint)frames.Max(f => f.Length);
            using (var w = new BinaryWriter(File.Create(fileName)))
            {
                var riff = Begin(w, "RIFF", "AVI ");
                var hdrl = Begin(w, "LIST", "hdrl");
                Chunk(w, "avih", () =>
                {
                    w.Write(1000000 / framerate); w.Write(largest * framerate); w.Write(0u); w.Write(0x10u); // AVIF_HASINDEX
                    w.Write(count); w.Write(0u); w.Write(1u); w.Write(largest); w.Write(width); w.Write(height); w.Write(new byte[16]);
                });
                var strl = Begin(w, "LIST", "strl");
                Chunk(w, "strh", () =>
                {
                    FourCC(w, "vids"); FourCC(w, "MJPG"); w.Write(0u); w.Write((ushort)0); w.Write((ushort)0); w.Write(0u);
                    w.Write(1u); w.Write(framerate); w.Write(0u); w.Write(count); w.Write(largest); w.Write(uint.MaxValue); w.Write(0u);
                    w.Write((short)0); w.Write((short)0); w.Write((short)width); w.Write((short)height);
                });
                Chunk(w, "strf", () =>
                {
                    // BITMAPINFOHEADER
                    w.Write(40u); w.Write((int)width); w.Write((int)height); w.Write((ushort)1); w.Write((ushort)24); FourCC(w, "MJPG");
                    w.Write(width * height * 3); w.Write(0); w.Write(0); w.Write(0u); w.Write(0u);
                });
                End(w, strl);
                End(w, hdrl);

                var movi = Begin(w, "LIST", "movi");
                var offsets = new List<uint>();
                foreach (var frame in frames)
                {
                    // idx1 offsets count from the 'movi' type, four bytes after the list's size field.
                    offsets.Add((uint)(w.BaseStream.Position - movi - 4));
                    Chunk(w, "00dc", () => w.Write(frame));
                }
                End(w, movi);
                Chunk(w, "idx1", () =>
                {
                    for (int i = 0; i < frames.Count; i++)
                    {
                        FourCC(w, "00dc"); w.Write(0x10u); w.Write(offsets[i]); w.Write((uint)frames[i].Length); // AVIIF_KEYFRAME
                    }
                });
                End(w, riff);
            }
        }

        private static void FourCC(BinaryWriter w, string code) => w.Write(Encoding.ASCII.GetBytes(code));

        /// <summary>Starts a RIFF or LIST; returns the position of its size field.</summary>
        private static long Begin(BinaryWriter w, string id, string type)
        {
            FourCC(w, id);
            var sizeAt = w.BaseStream.Position;
            w.Write(0u);
            FourCC(w, type);
            return sizeAt;
        }

        private static void End(BinaryWriter w, long sizeAt)
        {
            var end = w.BaseStream.Position;
            w.BaseStream.Position = sizeAt;
            w.Write((uint)(end - sizeAt - 4));
            w.BaseStream.Position = end;
        }

        private static void Chunk(BinaryWriter w, string id, Action body)
        {
            FourCC(w, id);
            var sizeAt = w.BaseStream.Position;
            w.Write(0u);
            body();
            var odd = (w.BaseStream.Position - sizeAt - 4) % 2 == 1;
            End(w, sizeAt);
            if (odd)
                w.Write((byte)0);
        }
    }
}
