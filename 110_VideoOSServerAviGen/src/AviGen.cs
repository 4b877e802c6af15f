/*
 * Turns an export request into JPEG snapshots and an AVI file written to the request's temp
 * directory. AviGenProcess first waits until the requested media should have been recorded. If
 * there is a video source, it then polls the recorder until a frame exists at or after the
 * expected end time. It then runs GenerateJpg and GenerateAvi in that order. GenerateAvi uses
 * FindCodec to tune the chosen compressor from the request. The camera configuration built during
 * the availability check is reused by both exports. Failures reach the caller as one of the three
 * exception types declared below, which Program maps to distinct exit codes.
 */
namespace VideoOS.Server.AviGen
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;

    using Common.Integration.AviConfig;

    using ExportClient;

    using AVIExporterClient;

    using Diagnostics.Logging;

    /// <summary>
    /// Class used for genarting Avi files
    /// </summary>
    internal class AviGenWorker
    {
        /// <summary>
        /// Uses the same logger name as Program, so the worker's messages land in the same log as
        /// the host's.
        /// </summary>
        internal static readonly ILog Logger = LogManager.GetLogger("NotificationMediaProvider");

        /// <summary>
        /// Together with VIDEOHEIGHT, fixes the 640x480 frame size. Both the codec query and the
        /// video stream use it, so the codecs written to Codecs.bin match the ones GenerateAvi can
        /// pick.
        /// </summary>
        private const uint VIDEOWIDTH = 640;

        private const uint VIDEOHEIGHT = 480;

        /// <summary>
        /// The steps run in a fixed order: create the temp directory, optionally dump codecs, sleep
        /// until the media should be recorded, verify video availability, then export. The export
        /// steps depend on the temp directory and on the cameraConfig built here.
        /// </summary>
        internal static void AviGenProcess(AviConfigData aviConfigData, string token)
        {
            // An empty token is rejected as well as null. Program has no handler for
            // ArgumentNullException, so this surfaces as exit code 99.
            if (String.IsNullOrEmpty(token))
                throw new ArgumentNullException("token");
            
            // Later steps write Codecs.bin, the JPEGs and the AVI into this directory, so it must
            // exist first.
            if (!Directory.Exists(aviConfigData.TempDirectory))
                Directory.CreateDirectory(aviConfigData.TempDirectory);

            // Writing the codec list does not end processing; the export steps still run
            // afterwards.
            if (aviConfigData.GetCodec)
            {
                // Return a list of available codecs. The list will be writen to a binary file named "Codecs.bin"
                GetInstalledAviCodecs(aviConfigData);
            }

            // Jpg images are not written instantly to the recorder, so we need to wait until all images have been written to the recorder before we export the picures.
            // Use this formula to estimate the image timestamp for the latest recorded Jpg image:
            DateTime mediaMaxTime = DateTime.UtcNow;

            // When there is no video source, cameraConfig stays null and both the availability
            // check and the JPEG export are skipped.
            var videoSource = aviConfigData.MediaSources.VideoSource;
            if (videoSource != null)
            {
                // With zero images the Jpg wait is skipped and mediaMaxTime stays at the current
                // time.
                if (aviConfigData.Jpg.NoOfImages > 0)
                {
                    // The time is start plus count times interval. For example, 10 images at 500
                    // ms give start + 5 s, which is one interval past the last requested frame at
                    // start + 4.5 s.
                    mediaMaxTime = aviConfigData.Jpg.StartTimeUtc + TimeSpan.FromMilliseconds(aviConfigData.Jpg.NoOfImages * aviConfigData.Jpg.TimeBtwMs);
                    
                    Logger.LogDebug("MediaMaxTime: {0}", mediaMaxTime.ToString(CultureInfo.InvariantCulture));

                    // Add 5 seconds to estimated timestamp to ensure that the image has been recorded
                    var mediaMaxTimeExpected = mediaMaxTime + TimeSpan.FromSeconds(5);
                    var utcNow = DateTime.UtcNow;
                    // Sleeps only when the deadline is still in the future. For example, with
                    // mediaMaxTime at start + 5 s and now at start + 2 s, the deadline is start +
                    // 10 s and the thread sleeps 8 s.
                    if (mediaMaxTimeExpected > utcNow)
                    {
                        var timeToWait = mediaMaxTimeExpected - utcNow;
                        Logger.LogInfo("Jpg - Wait for images to be recorded: " + timeToWait);
                        // If necessary, wait to ensure that all images have been recorded.                    
                        Thread.Sleep(timeToWait);
                    }
                }
            }

            // Avi files are not written instantly to the recorder, so we need to wait until all images have been written to the recorder before we export the Avi file.
            if (!String.IsNullOrEmpty(aviConfigData.Avi.OutputFile))
            {
                // Requires an output name and at least one video or audio source, matching the
                // early return in GenerateAvi.
                if ( aviConfigData.MediaSources.VideoSource != null || aviConfigData.MediaSources.AudioSources.Count() > 0)
                {
                    // Use the expected endtime, if is later than the Jpg-endtime
                    if (aviConfigData.Avi.EndTimeUtc > mediaMaxTime)
                        mediaMaxTime = aviConfigData.Avi.EndTimeUtc;

                    // Add 5 seconds to estimated timestamp to ensure that the image has been recorded
                    var mediaMaxTimeExpected = aviConfigData.Avi.EndTimeUtc + TimeSpan.FromSeconds(5);
                    var utcNow = DateTime.UtcNow;
                    if (mediaMaxTimeExpected > utcNow)
                    {
                        var timeToWait = mediaMaxTimeExpected - utcNow;
                        Logger.LogDebug("Avi - Wait for images to be recorded: " + timeToWait);

                        // If necessary, wait to ensure that all images have been recorded.                    
                        Thread.Sleep(timeToWait);
                    }
                }
            }

            // Built once here and passed on to GenerateJpg and GenerateAvi, so every recorder
            // session for the video device uses the same configuration.
            CameraConfiguration cameraConfig = null;
            if (videoSource != null)
            {
                cameraConfig = GetCameraConfiguration(new Uri(videoSource.Address), videoSource.DeviceId, token);
                ImageExportClient imageExportClient = new ImageExportClient();
                try
                {
                    bool mediaOk = false;

                    // The first probe decides whether polling happens at all. If the recorder is
                    // unreachable, control goes straight to the failure mapping below.
                    var connOK = imageExportClient.Connect(cameraConfig);
                    if (connOK)
                    {
                        Logger.LogInfo("Connection Available: {0}", connOK);

                        // Wait for media to be available up to 5 minutes after the expected media time
                        TimeSpan timeSpan = TimeSpan.FromSeconds(10);
                        // Polling may continue until five minutes after mediaMaxTime. At one probe
                        // per 10 s, that is roughly 30 attempts at most.
                        DateTime mediaMaxTimeExpectedVerify = mediaMaxTime + TimeSpan.FromMinutes(5);

                        // These formatted strings are only used in log messages.
                        var maxtimeForLogging = String.Format(CultureInfo.InvariantCulture
                                                    , "{0:dd.MM.yyyy - HH.mm.ss.fff}"
                                                    , mediaMaxTimeExpectedVerify
                                                    );

                        var replayTimeForLogging = String.Format(CultureInfo.InvariantCulture
                            , "{0:dd.MM.yyyy - HH.mm.ss.fff}"
                            , mediaMaxTime
                            );

                        // MoveAtOrAfter succeeding means a frame exists at or after mediaMaxTime,
                        // which implies everything earlier has been recorded.
                        mediaOk = imageExportClient.MoveAtOrAfter(mediaMaxTime);
                        imageExportClient.Disconnect();

                        Logger.LogInfo("Testing for video at time: {0}", replayTimeForLogging);

                        // wait for media ok up to a maximum of mediaMaxTimeExpected
                        var now = DateTime.UtcNow;
                        // Each round opens a fresh connection, probes once, then disconnects. The
                        // loop stops on success, on a lost connection, or once the current time
                        // passes the deadline.
                        while (connOK && !mediaOk && now <= mediaMaxTimeExpectedVerify)
                        {
                            Logger.LogDebug("Reconnecting at: {0:dd.MM.yyyy - HH.mm.ss.fff}", DateTime.Now);
                            connOK = imageExportClient.Connect(cameraConfig);

                            Logger.LogDebug("Connected: " + connOK.ToString());
                            if (!connOK)  // no need to wait if we have no connection
                                break;

                            mediaOk = imageExportClient.MoveAtOrAfter(mediaMaxTime);
                            imageExportClient.Disconnect();

                            if (!mediaOk)
                            {
                                var nowForLogging = String.Format(CultureInfo.InvariantCulture
                                    , "{0:dd.MM.yyyy - HH.mm.ss.fff}"
                                    , now
                                    );

                                Logger.LogDebug("No video, time={0:o} UTC, maxTime={1:o} UTC, waiting {2} sec", nowForLogging, maxtimeForLogging, timeSpan.Seconds);
                                // The 10 s sleep only happens after a failed probe, and the
                                // current time is refreshed afterwards so the deadline check sees
                                // the elapsed wait.
                                Thread.Sleep(timeSpan);
                                now = DateTime.UtcNow;
                            }
                        }
                        Logger.LogDebug("Done waiting for video, mediaOk={0}, Connected: {1}", mediaOk, connOK);
                    }
                    // Outcome mapping: no connection raises ConnectionBrokenException. A
                    // connection without media raises NoImagesAvailableException.
                    if (!mediaOk)
                    {
                        if (!connOK)
                        {
                            Logger.LogError("Unable to connect to recorder to retrieve images");
                            throw new ConnectionBrokenException();
                        }
                        Logger.LogInfo("No Images Available");
                        throw new NoImagesAvailableException();
                    }
                }
                catch (ConnectionBrokenException cbe)
                {
                    // A ConnectionBrokenException is logged and replaced with a new one, so the
                    // caller still sees exit code 12.
                    Logger.LogError("Fail to check for recordings: " + cbe.Message);
                    throw new ConnectionBrokenException();
                }
                catch (Exception ex)
                {
                    // Every other exception, including the NoImagesAvailableException thrown
                    // above, becomes a NoImagesAvailableException (exit code 11).
                    Logger.LogError("Fail to check for recordings: " + ex.Message);
                    throw new NoImagesAvailableException();
                }
                finally
                {
                    // Disposal runs on success and on every failure path.
                    imageExportClient.Dispose();
                }
            }
            
            // JPEG export needs the video camera configuration, so it is skipped for audio-only
            // requests.
            if (videoSource != null)
            {
                // Export JPEG
                Logger.LogDebug("Generating Jpg");
                GenerateJpg(aviConfigData, cameraConfig);
            }

            // Export AVI
            Logger.LogDebug("Generating Avi");
            // Always called; GenerateAvi returns early itself when no AVI is requested.
            GenerateAvi(aviConfigData, token, cameraConfig);
        }
        
        /// <summary>
        /// Writes the codecs usable at 640x480 to Codecs.bin in the temp directory as an AviCodec64
        /// array, serialized with BinaryFormatter. FileMode.Create replaces any earlier file.
        /// </summary>
        private static void GetInstalledAviCodecs(AviConfigData aviConfigData)
        {
            using (AVIExportClient aviExportClient = new AVIExportClient())
            {
                var codecList = new List<AVICodec>(aviExportClient.GetPossibleVideoCodecs(VIDEOWIDTH, VIDEOHEIGHT));
                var avicodecList64 = new List<AviCodec64>();

                foreach (var codec in codecList)
                {
                    // Bytes per second is divided by 1024 here, and FindCodec multiplies the
                    // requested DataRate by 1024. For example, 262144 bytes/s is stored as 256.
                    avicodecList64.Add( 
                        new AviCodec64((int)codec.FourCC,
                        codec.Description,
                        codec.QualityOptionAvailable,
                        codec.UseQuality,
                        codec.Quality,
                        codec.KeyFrameIntervalOptionAvailable,
                        codec.UseKeyFrameInterval,
                        codec.KeyFrameInterval,
                        codec.BytesPerSecondOptionAvailable,
                        codec.UseBytesPerSecond,
                        codec.BytesPerSecond / 1024,
                        codec.CompressorOptions));
                }

                Logger.LogDebug("Writing file: Codecs.bin");

                using (Stream fStream = File.Open(aviConfigData.TempDirectory + "\\Codecs.bin", FileMode.Create))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    serializer.Serialize(fStream, avicodecList64.ToArray());
                }
            }
        }

        /// <summary>
        /// Errors never leave this method: per-image failures are logged and skipped, and
        /// connection failures are swallowed by the outer catch. A missing JPEG therefore does not
        /// stop the AVI export.
        /// </summary>
        private static void GenerateJpg(AviConfigData aviConfigData, CameraConfiguration cameraConfig)
        {
            Logger.LogInfo(String.Format(CultureInfo.InvariantCulture, "Number of Images: {0}",
                                         aviConfigData.Jpg.NoOfImages.ToString(CultureInfo.InvariantCulture)));

            // Zero images means no connection is opened at all.
            if (aviConfigData.Jpg.NoOfImages == 0)
                return;

            try
            {
                using (ImageExportClient imageExportClient = new ImageExportClient())
                {
                    // One connection serves all images. If it fails, nothing is written and
                    // nothing is logged.
                    if (imageExportClient.Connect(cameraConfig))
                    {
                        for (int i = 0; i < aviConfigData.Jpg.NoOfImages; i++)
                        {
                            var bSuccess = false;
                            try
                            {
                                // Request time for image i is start + i × interval. For example, i
                                // = 3 at 200 ms gives start + 600 ms.
                                var time = aviConfigData.Jpg.StartTimeUtc + TimeSpan.FromMilliseconds(i * aviConfigData.Jpg.TimeBtwMs);
                                if (imageExportClient.MoveAtOrAfter(time))
                                {
                                    byte[] buffer = null;
                                    // The image is only written if both the seek and the JPEG
                                    // fetch succeed; otherwise bSuccess stays false and an error
                                    // is logged.
                                    if (imageExportClient.GetCurrentImageJPEG(ref buffer))
                                    {
                                        // The timestamp API fills a ref ValueType, so a boxed
                                        // DateTime is passed and cast back below.
                                        ValueType stamp = new DateTime(0);
                                        imageExportClient.GetCurrentTimeStamp(ref stamp);

                                        // The file name comes from the frame's recorded timestamp,
                                        // not the requested time. If two requests land on the same
                                        // frame, they produce the same name, and
                                        // File.WriteAllBytes replaces the earlier file.
                                        var stampStr = String.Format(CultureInfo.InvariantCulture, "{0:dd.MM.yyyy - HH.mm.ss.fff}", (DateTime)stamp);
                                        var jpgFilename = String.Format(CultureInfo.InvariantCulture, "{0}.jpg", stampStr);
                                        var filename = System.IO.Path.Combine(aviConfigData.TempDirectory, jpgFilename);

                                        Logger.LogDebug("Writing file: " + jpgFilename);
                                        File.WriteAllBytes(filename, buffer);
                                        bSuccess = true;
                                    }
                                }
                            }
                            catch { }

                            if (!bSuccess)
                            {
                                Logger.LogError("Failed to get Jpeg");
                            }
                        }
                        imageExportClient.Disconnect();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens a video stream, audio streams or both on one exporter. It exports
        /// StartTimeUtc..EndTimeUtc with the matched codec and blocks until progress reaches 100. A
        /// missing codec throws CodecNotSupportedException; any export failure throws
        /// NoImagesAvailableException.
        /// </summary>
        private static void GenerateAvi(AviConfigData aviConfigData, string token, CameraConfiguration cameraConfig)
        {
            if (String.IsNullOrEmpty(aviConfigData.Avi.OutputFile) || (aviConfigData.MediaSources.VideoSource == null && aviConfigData.MediaSources.AudioSources.Count() == 0))
                return;

            using (AVIExportClient aviExportClient = new AVIExportClient())
            {
                // Find the requested codec
                AVICodec aviCodec = FindCodec(aviConfigData, aviExportClient);
                // No codec with the requested FourCC exists at 640x480.
                if (aviCodec == null)
                {
                    Logger.LogError("Codec Not Supported");
                    throw new CodecNotSupportedException();
                }
 

                bool exportAvail = false;
                if (aviConfigData.MediaSources.VideoSource != null)
                {
                    // The framerate is converted to uint for the stream. cameraConfig is non-null
                    // here because it is built in AviGenProcess whenever a video source exists.
                    exportAvail = aviExportClient.OpenVideoStream(Convert.ToUInt32(aviConfigData.Avi.Framerate), VIDEOWIDTH, VIDEOHEIGHT, cameraConfig);
                    Logger.LogDebug("AviGenWorker: VideoOK: {0}", exportAvail.ToString());
                }

                bool audioExportAvail = false;
                var audioSourceList = new List<AudioDeviceConfiguration>();
                foreach (var audioSource in aviConfigData.MediaSources.AudioSources)
                {
                    // Each audio source gets its own configuration built with the same token as
                    // the video.
                    var audioConfig = GetAudioConfiguration(new Uri(audioSource.Address), audioSource.DeviceId, token);
                    audioSourceList.Add(audioConfig);
                }
                if (audioSourceList.Count > 0)
                {
                    // One volume entry per audio source, all at 1.0.
                    double[] volume = new double[audioSourceList.Count];
                    for (int i = 0; i < audioSourceList.Count; i++) volume[i] = 1.0;

                    // The stream is opened with the fixed arguments 1, 8000 and 16 for every
                    // request.
                    audioExportAvail |= aviExportClient.OpenAudioStream(1, 8000, 16, audioSourceList, volume);
                }

                bool result = false;

                // Export proceeds if at least one stream opened. If neither opened, result stays
                // false and the method ends in the error path below.
                if (exportAvail || audioExportAvail)
                {
                    // Supporess the timestamp-watermarked
                    aviExportClient.SetIncludeTimeStamp(false);

                    Logger.LogInfo("Writing file: " + aviConfigData.Avi.OutputFile);

                    // The output name is combined with the temp directory. If OutputFile is
                    // already an absolute path, Path.Combine returns it unchanged.
                    var outFile = System.IO.Path.Combine(aviConfigData.TempDirectory, aviConfigData.Avi.OutputFile);
                    result = aviExportClient.StartExport(aviCodec, aviConfigData.Avi.StartTimeUtc, aviConfigData.Avi.EndTimeUtc, outFile);
                    Logger.LogDebug("aviConfigData.Avi.OutputFile: result: {0}", result.ToString());

                    if (result)
                    {
                        uint progress = aviExportClient.QueryProgress();
                        // Blocks, checking every 250 ms. The loop ends only when the exporter
                        // reports 100.
                        while (progress < 100)
                        {
                            Thread.Sleep(250);
                            progress = aviExportClient.QueryProgress();
                        }
                    }
                }

                // The error code is read before the streams are closed.
                ErrorCode errorCode = aviExportClient.GetLastErrorCode();

                aviExportClient.CloseVideoStream();
                if (audioSourceList.Count > 0)
                {
                    aviExportClient.CloseAudioStream();
                }

                // A started export that ends with a non-zero error code also counts as failure, so
                // both checks are needed.
                if (!result || errorCode != ErrorCode.NoError)
                {
                    var errorDescription = aviExportClient.GetLastErrorDescription();
                    Logger.LogError("No Avi created: {0} ({1})", Enum.GetName(typeof(ErrorCode), errorCode), errorDescription);
                    throw new NoImagesAvailableException();
                }
            }
        }

        /// <summary>
        /// Picks the first codec at 640x480 whose FourCC equals the requested handler, and returns
        /// null if none matches. The codec object is then modified in place.
        /// </summary>
        private static AVICodec FindCodec(AviConfigData aviConfigData, AVIExportClient aviExportClient)
        {
            var codec = new List<AVICodec>(aviExportClient.GetPossibleVideoCodecs(VIDEOWIDTH, VIDEOHEIGHT)).FirstOrDefault(candidate => candidate.FourCC == aviConfigData.Avi.Compressor.Handler);
            if (codec != null)
            {
                // Set optional fields. This will overload the stored information in the AVICodec instance
                if (codec.QualityOptionAvailable)
                {
                    // A positive value enables the option with that value; zero or below turns it
                    // off. Options the codec does not offer are left untouched. The same rule
                    // applies to key frames and data rate.
                    if (aviConfigData.Avi.Compressor.Quality > 0)
                    {
                        codec.UseQuality = true;
                        codec.Quality = aviConfigData.Avi.Compressor.Quality;
                    }
                    else
                    {
                        codec.UseQuality = false;
                    }
                }
                if (codec.KeyFrameIntervalOptionAvailable)
                {
                    if (aviConfigData.Avi.Compressor.KeyFrames > 0)
                    {
                        codec.UseKeyFrameInterval = true;
                        codec.KeyFrameInterval = aviConfigData.Avi.Compressor.KeyFrames;
                    }
                    else
                    {
                        codec.UseKeyFrameInterval = false;
                    }
                }
                if (codec.BytesPerSecondOptionAvailable)
                {
                    if (aviConfigData.Avi.Compressor.DataRate > 0)
                    {
                        codec.UseBytesPerSecond = true;
                        // DataRate is given in units of 1024 bytes per second. For example, 500
                        // becomes 512000.
                        codec.BytesPerSecond = aviConfigData.Avi.Compressor.DataRate * 1024;
                    }
                    else
                    {
                        codec.UseBytesPerSecond = false;
                    }
                }
                // Compressor options are replaced only by non-empty config data; otherwise the
                // codec keeps its own options.
                if (aviConfigData.Avi.Compressor.ConfigData != null && aviConfigData.Avi.Compressor.ConfigData.Length != 0)
                {
                    codec.CompressorOptions = aviConfigData.Avi.Compressor.ConfigData;
                }
            }
            return codec;
        }

        /// <summary>
        /// The resulting configuration grants all seven camera user rights.
        /// </summary>
        private static CameraConfiguration GetCameraConfiguration(Uri recorderUri, Guid deviceId, String securityToken)
        {
            // Create CameraConfiguration instance with the recorderUri, deviceId and securityToken; all other parameters get fixed default values
            return new CameraConfiguration(recorderUri, deviceId, null, securityToken, null, DateTime.MinValue, DateTime.MinValue, "Xxx", 0.0,
                new CameraUserRights(true, true, true, true, true, true, true), null, null, null);
        }

        /// <summary>
        /// Grants both audio user rights; called once per audio source in GenerateAvi.
        /// </summary>
        private static VideoOS.AVIExporterClient.AudioDeviceConfiguration GetAudioConfiguration(Uri recorderUri, Guid deviceId, String securityToken)
        {
            // Create AudioDeviceConfiguration instance with the recorderUri, deviceId and securityToken; all other parameters get fixed default values
            return new VideoOS.AVIExporterClient.AudioDeviceConfiguration(recorderUri, deviceId, securityToken, null, DateTime.MinValue, DateTime.MinValue, "Xxx",
                new UserRights(true, true));
        }
    }

    /// <summary>
    /// Thrown by GenerateAvi when no installed codec matches the requested handler; Program maps it
    /// to exit code 10.
    /// </summary>
    [Serializable]
    public class CodecNotSupportedException : Exception
    {
        ///<returns>type: CodecNotSupportedException</returns>        
        public CodecNotSupportedException()
        {
        }

        ///<param name="message">The message that describes the error.</param>
        ///<returns>type: CodecNotSupportedException</returns>        
        public CodecNotSupportedException(string message)
            : base(message)
        {
        }

        ///<param name="message">The message that describes the error.</param>
        ///<param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference (Nothing in Visual Basic), the current exception is raised in a catch block that handles the inner exception.</param>
        ///<returns>type: CodecNotSupportedException</returns>        
        public CodecNotSupportedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        ///<param name="info">
        ///The System.Runtime.Serialization.SerializationInfo that holds the serialized 
        ///object data about the exception being thrown.
        ///</param>
        ///<param name="context">
        ///The System.Runtime.Serialization.StreamingContext that contains contextual information
        ///about the source or destination.
        ///</param>
        ///<returns>type: CodecNotSupportedException</returns>        
        protected CodecNotSupportedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Raised when no video is found, when the export fails, or when the availability check hits an
    /// error; Program maps it to exit code 11.
    /// </summary>
    [Serializable]
    public class NoImagesAvailableException : Exception
    {
        ///<returns>type: NoImagesAvailableException</returns>        
        public NoImagesAvailableException()
        {
        }

        ///<param name="message">The message that describes the error.</param>
        ///<returns>type: NoImagesAvailableException</returns>        
        public NoImagesAvailableException(string message)
            : base(message)
        {
        }

        ///<param name="message">The message that describes the error.</param>
        ///<param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference (Nothing in Visual Basic), the current exception is raised in a catch block that handles the inner exception.</param>
        ///<returns>type: NoImagesAvailableException</returns>        
        public NoImagesAvailableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        ///<param name="info">
        ///The System.Runtime.Serialization.SerializationInfo that holds the serialized 
        ///object data about the exception being thrown.
        ///</param>
        ///<param name="context">
        ///The System.Runtime.Serialization.StreamingContext that contains contextual information
        ///about the source or destination.
        ///</param>
        ///<returns>type: NoImagesAvailableException</returns>        
        protected NoImagesAvailableException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Raised when the recorder cannot be reached during the availability check; Program maps it to
    /// exit code 12.
    /// </summary>
    [Serializable]
    public class ConnectionBrokenException : Exception
    {
        public ConnectionBrokenException()
        {
        }

        public ConnectionBrokenException(string message)
            : base(message)
        {
        }

        public ConnectionBrokenException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ConnectionBrokenException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
