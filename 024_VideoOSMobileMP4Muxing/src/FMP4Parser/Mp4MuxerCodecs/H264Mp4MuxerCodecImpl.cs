/*
 * Builds the H.264 'avc1' sample entry and locates the frame data that goes into samples.
 * CreateVisualSampleEntry gets the SPS and PPS from the given frame through the parameter-set
 * parser. It copies the SPS size, profile, level and constraint values into the caller's output
 * parameters, then nests an 'avcC' that holds one SPS, one PPS and 4-byte NAL length fields.
 * GetStartOffsets hands the frame to the shared helper with the H.264 NAL type extractor and
 * data-NAL test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries;
using VideoOS.Mobile.MP4Muxing.VideoParser.H264;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Mp4MuxerCodecs
{
    /// <summary>
    /// H.264: an 'avc1' sample entry with its 'avcC' built from the SPS and PPS of a sync frame.
    /// </summary>
    public class H264Mp4MuxerCodecImpl : IMp4MuxerCodecImpl
    {
        private readonly IH264ParamsSetParser _paramsSetParser;

        /// <summary>
        /// Uses the concrete parser; the other constructor accepts any IH264ParamsSetParser.
        /// </summary>
        public H264Mp4MuxerCodecImpl() : this(new H264ParamSetParser())
        {
        }

        public H264Mp4MuxerCodecImpl(IH264ParamsSetParser paramsSetParser)
        {
            _paramsSetParser = paramsSetParser;
        }

        public uint CodecType => (uint)Mp4MuxerCodecTypes.H264;

        public SampleEntry CreateVisualSampleEntry(IGbdVideoData gbdVideoData, Mp4MuxerCodecOutputParameters ouputParams)
        {
            // A frame without parameter sets gives null here, and the entry cannot be built, so
            // the method throws rather than returning a partial entry.
            var headers = _paramsSetParser.GetParamSetHeader(gbdVideoData);
            if (headers == null)
                throw new InvalidDataException("No H.264 SPS and PPS in the first frame");
            var sps = headers.Sps;

            // ouputParams is a second output: the caller reads these values after the call.
            ouputParams.Width = sps.Width;
            ouputParams.Height = sps.Height;
            ouputParams.Profile = sps.ProfileIdc;
            ouputParams.Level = sps.LevelIdc;
            ouputParams.Constrains = sps.Constrains;
            ouputParams.Compatibility = sps.Constrains;

            // DataReferenceIndex 1 points at the first entry of the track's data reference list,
            // since the index counts from 1.
            var entry = new Avc1Entry { DataReferenceIndex = 1, Width = sps.Width, Height = sps.Height };
            entry.AddChild(new AvcDecoderConfigurationBox
            {
                AvcProfileIndication = sps.ProfileIdc,
                ProfileCompatibility = sps.Constrains,
                AvcLevelIndication = sps.LevelIdc,
                NalUnitSize = 4,
                SpsEntryCount = 1,
                SpsData = sps.Data,
                PpsEntryCount = 1,
                PpsData = headers.Pps.Data
            });
            return entry;
        }

        public IList<Tuple<uint, uint>> GetStartOffsets(IGbdVideoData gbdVideoData)
        {
            // Both delegates are static members of H264ParamSetParser, so the injected parser
            // plays no part in this method.
            return Mp4FrameHelper.GetStartOffsets(gbdVideoData, H264ParamSetParser.NaluTypeExtractor, H264ParamSetParser.IsDataNalu);
        }
    }
}
