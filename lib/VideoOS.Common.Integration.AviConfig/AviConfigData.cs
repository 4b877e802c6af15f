using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VideoOS.Common.Integration.AviConfig
{
    /// <summary>
    /// The job description a server hands to the AVI/JPEG exporter: where to write, which camera
    /// and audio sources, the JPEG series and the AVI clip. Its XML form:
    /// <code>
    /// &lt;AviConfig TempDirectory="..." GetCodec="false"&gt;
    ///   &lt;Avi OutputFile="clip.avi" StartTimeUtc="..." EndTimeUtc="..." Framerate="5"&gt;
    ///     &lt;Compressor Handler="FourCC as number" Quality="" KeyFrames="" DataRate="KiB/s" ConfigData="base64"/&gt;
    ///   &lt;/Avi&gt;
    ///   &lt;Jpg NoOfImages="3" StartTimeUtc="..." TimeBtwMs="500"/&gt;
    ///   &lt;MediaSources&gt;&lt;VideoSource Address="recorder uri" DeviceId="guid"/&gt;&lt;AudioSource .../&gt;&lt;/MediaSources&gt;
    /// &lt;/AviConfig&gt;
    /// </code>
    /// </summary>
    [XmlRoot("AviConfig")]
    public class AviConfigData
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(AviConfigData));

        [XmlAttribute] public string TempDirectory { get; set; }
        [XmlAttribute] public bool GetCodec { get; set; }
        public AviData Avi { get; set; }
        public JpgData Jpg { get; set; }
        public MediaSourcesData MediaSources { get; set; }

        /// <summary>
        /// Reads a job description. Returns null when the document is no AviConfig job; malformed
        /// XML or values throw.
        /// </summary>
        public static AviConfigData FromXml(string xml)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                if (!Serializer.CanDeserialize(reader))
                    return null;
                return (AviConfigData)Serializer.Deserialize(reader);
            }
        }
    }

    public class AviData
    {
        [XmlAttribute] public string OutputFile { get; set; }
        [XmlAttribute] public DateTime StartTimeUtc { get; set; }
        [XmlAttribute] public DateTime EndTimeUtc { get; set; }
        [XmlAttribute] public double Framerate { get; set; }
        public CompressorData Compressor { get; set; } = new CompressorData();
    }

    public class CompressorData
    {
        /// <summary>The codec's FourCC as a number.</summary>
        [XmlAttribute] public long Handler { get; set; }
        [XmlAttribute] public int Quality { get; set; }
        [XmlAttribute] public int KeyFrames { get; set; }
        /// <summary>KiB per second.</summary>
        [XmlAttribute] public int DataRate { get; set; }
        [XmlAttribute(DataType = "base64Binary")] public byte[] ConfigData { get; set; }
    }

    public class JpgData
    {
        [XmlAttribute] public int NoOfImages { get; set; }
        [XmlAttribute] public DateTime StartTimeUtc { get; set; }
        [XmlAttribute] public int TimeBtwMs { get; set; }
    }

    public class MediaSourcesData
    {
        public MediaSource VideoSource { get; set; }
        [XmlElement("AudioSource")] public List<MediaSource> AudioSources { get; set; } = new List<MediaSource>();
    }

    public class MediaSource
    {
        /// <summary>The recorder's address.</summary>
        [XmlAttribute] public string Address { get; set; }
        [XmlAttribute] public Guid DeviceId { get; set; }
    }

    /// <summary>
    /// One installed AVI codec as the exporter lists it in Codecs.bin (binary-serialized array) for
    /// the caller's codec choice; the data rate is in KiB per second.
    /// </summary>
    [Serializable]
    public class AviCodec64
    {
        public AviCodec64(int fourCC, string description, bool qualityOptionAvailable, bool useQuality, int quality,
            bool keyFrameIntervalOptionAvailable, bool useKeyFrameInterval, int keyFrameInterval,
            bool bytesPerSecondOptionAvailable, bool useBytesPerSecond, int kiloBytesPerSecond, byte[] compressorOptions)
        {
            FourCC = fourCC;
            Description = description;
            QualityOptionAvailable = qualityOptionAvailable;
            UseQuality = useQuality;
            Quality = quality;
            KeyFrameIntervalOptionAvailable = keyFrameIntervalOptionAvailable;
            UseKeyFrameInterval = useKeyFrameInterval;
            KeyFrameInterval = keyFrameInterval;
            BytesPerSecondOptionAvailable = bytesPerSecondOptionAvailable;
            UseBytesPerSecond = useBytesPerSecond;
            KiloBytesPerSecond = kiloBytesPerSecond;
            CompressorOptions = compressorOptions;
        }

        public int FourCC { get; }
        public string Description { get; }
        public bool QualityOptionAvailable { get; }
        public bool UseQuality { get; }
        public int Quality { get; }
        public bool KeyFrameIntervalOptionAvailable { get; }
        public bool UseKeyFrameInterval { get; }
        public int KeyFrameInterval { get; }
        public bool BytesPerSecondOptionAvailable { get; }
        public bool UseBytesPerSecond { get; }
        public int KiloBytesPerSecond { get; }
        public byte[] CompressorOptions { get; }
    }
}
