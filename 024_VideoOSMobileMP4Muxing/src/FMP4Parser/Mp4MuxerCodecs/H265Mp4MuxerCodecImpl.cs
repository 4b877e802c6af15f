/*
 * Builds the H.265 'hvc1' sample entry and locates the frame data that goes into samples.
 * CreateVisualSampleEntry gets the VPS, SPS and PPS from the frame through the parameter-set
 * parser. It copies the SPS size and general profile-tier-level values into the caller's output
 * parameters. It then fills an 'hvcC' with those values and the SPS chroma, bit-depth and temporal
 * fields, plus one NAL unit array for each of the three parameter sets, and 4-byte NAL lengths.
 * GetStartOffsets uses the shared helper with the H.265 NAL type extractor and data-NAL test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries;
using VideoOS.Mobile.MP4Muxing.VideoParser.H265;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Mp4MuxerCodecs
{
    /// <summary>
    /// H.265: an 'hvc1' sample entry with its 'hvcC' built from the VPS, SPS and PPS of a sync frame.
    /// </summary>
    public class H265Mp4MuxerCodecImpl : IMp4MuxerCodecImpl
    {
        private readonly IH265ParamsSetParser _paramsSetParser;

        public H265Mp4MuxerCodecImpl() : this(new H265ParamSetParser())
        {
        }

        public H265Mp4MuxerCodecImpl(IH265ParamsSetParser paramsSetParser)
        {
            _paramsSetParser = paramsSetParser;
        }

        public uint CodecType => (uint)Mp4MuxerCodecTypes.H265;

        public SampleEntry CreateVisualSampleEntry(IGbdVideoData gbdVideoData, Mp4MuxerCodecOutputParameters ouputParams)
        {
            var headers = _paramsSetParser.GetParamSetHeader(gbdVideoData);
            // Without all three parameter sets there is no configuration to write, so the method
            // throws.
            if (headers == null)
                throw new InvalidDataException("No H.265 VPS, SPS and PPS in the first frame");
            var sps = headers.Sps;
            var ptl = sps.ProfileTierLevel;
            // general supplies profile space, tier, profile and the flags, while the level comes
            // from ptl itself. Below, NumTemporalLayers adds one to MaxNumberSubLayers, so a value
            // of 0 gives one layer.
            var general = ptl.ProfileTierLevelParams;

            // ouputParams is filled in place for the caller to read after the call.
            ouputParams.Width = sps.Width;
            ouputParams.Height = sps.Height;
            ouputParams.Profile = general.ProfileIdc;
            ouputParams.Level = ptl.LevelIdc;
            ouputParams.Constrains = general.ConstraintsFlags;
            ouputParams.Compatibility = general.ProfileCompatibilityFlags;

            // ConstraintsFlags holds the first constraint byte, or the first two when the second is not zero.
            var config = new HevcDecoderConfigurationBox
            {
                ProfileSpace = general.ProfileSpace,
                TierFlag = general.TierFlag,
                ProfileIdc = general.ProfileIdc,
                ProfileCompatibilityFlags = general.ProfileCompatibilityFlags,
                LevelIdc = ptl.LevelIdc,
                MinSpatialSegmentIdc = 0,
                ParallelismTypeValue = HevcDecoderConfigurationBox.ParallelismType.Unknown,
                ChromaFormat = sps.ChromaFormatIdc,
                BitDepthLumaMinus8 = sps.BitDepthLuma,
                BitDepthChromaMinus8 = sps.BitDepthChroma,
                NumTemporalLayers = (HevcDecoderConfigurationBox.TemporalLayers)(sps.MaxNumberSubLayers + 1),
                TemporalIdNestedValue = (HevcDecoderConfigurationBox.TemporalIdNested)sps.TempIdNestingFlag,
                LengthSizeMinusOne = HevcDecoderConfigurationBox.NalUnitLenSize.FourBytes
            };
            // The byte casts keep the low 8 bits. For example, 0x90 gives [0]=0x90 and [1]=0x00,
            // and 0x9080 gives [0]=0x90 and [1]=0x80.
            config.ConstraintIndicatorFlags[0] = (byte)(general.ConstraintsFlags > 0xFF ? general.ConstraintsFlags >> 8 : general.ConstraintsFlags);
            config.ConstraintIndicatorFlags[1] = (byte)(general.ConstraintsFlags > 0xFF ? general.ConstraintsFlags : 0);
            // The arrays are added in VPS, SPS, PPS order, each tagged with its NAL type.
            config.NalUnitArrays.Add(NalUnitArray.FromData((byte)H265NaluType.Vps, headers.Vps.Data));
            config.NalUnitArrays.Add(NalUnitArray.FromData((byte)H265NaluType.Sps, sps.Data));
            config.NalUnitArrays.Add(NalUnitArray.FromData((byte)H265NaluType.Pps, headers.Pps.Data));

            // DataReferenceIndex 1 points at the first data reference entry, counted from 1.
            var entry = new Hvc1Entry { DataReferenceIndex = 1, Width = sps.Width, Height = sps.Height };
            entry.AddChild(config);
            return entry;
        }

        public IList<Tuple<uint, uint>> GetStartOffsets(IGbdVideoData gbdVideoData)
        {
            // Both delegates are static on H265ParamSetParser, so the injected parser is not used
            // here.
            return Mp4FrameHelper.GetStartOffsets(gbdVideoData, H265ParamSetParser.NaluTypeExtractor, H265ParamSetParser.IsDataNalu);
        }
    }
}
