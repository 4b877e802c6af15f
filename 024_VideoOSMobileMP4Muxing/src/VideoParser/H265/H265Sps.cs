/*
 * Holds and decodes the leading fields of an H.265 SPS NAL unit: ids, sub-layer count,
 * profile/tier/level data, chroma format, picture size and bit depths. Parse removes emulation
 * prevention bytes, reads the two-byte NAL header into the object, then reads fields strictly in
 * bitstream order. The profile_tier_level block goes to ParseProfileTierLevel, which calls
 * ParseProfileTierLevelParams for the general profile and for each sub-layer whose profile flag is
 * set. A read failure is logged and the partly filled object is returned.
 */
using System;
using System.Collections.Generic;
using VideoOS.Mobile.Portable.Log;

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H265
{
    public class H265Sps : H265NalUnit
    {
        public byte VideoParamSetId;
        /// <summary>
        /// Holds the 3-bit value exactly as coded, and Parse passes it directly as the sub-layer
        /// loop count.
        /// </summary>
        public byte MaxNumberSubLayers;
        public byte TempIdNestingFlag;
        public byte SpsId;
        public byte ChromaFormatIdc;
        public ushort Width;
        public ushort Height;
        public byte BitDepthLuma;
        public byte BitDepthChroma;
        /// <summary>
        /// Initialized here so it is not null even when Parse fails before reaching
        /// profile_tier_level.
        /// </summary>
        public ProfileTierLevel ProfileTierLevel = new ProfileTierLevel(); // profile_tier_level parameters (Ref ISO/IEC 14496-15 MP4 syntax parser)

        public static H265Sps FromData(byte[] data)
        {
            return H265SpsParser.Parse(data);
        }
    }

    public static class H265SpsParser
    {
        /// <summary>
        /// Parse an sps rbsp
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static H265Sps Parse(byte[] data)
        {
            var sps = new H265Sps { Data = data };

            try
            {
                var parser = new H265RbspParser(data, 0, EmulationPrevention.Remove);
                parser.ReadNalUnit(sps);
                sps.VideoParamSetId = (byte)parser.ReadBits(4);
                sps.MaxNumberSubLayers = (byte)parser.ReadBits(3);
                sps.TempIdNestingFlag = (byte)parser.ReadBits(1);
                sps.ProfileTierLevel = ParseProfileTierLevel(parser, sps.MaxNumberSubLayers);
                sps.SpsId = (byte)parser.ReadUe();
                sps.ChromaFormatIdc = (byte)parser.ReadUe();
                if (3 == sps.ChromaFormatIdc)
                {
                    // separate_colour_plane_flag, present only for chroma format 3 and discarded.
                    parser.ReadBit();
                }

                // These hold the coded luma sample counts; the conformance window offsets below
                // are read but not subtracted.
                sps.Width = (ushort)parser.ReadUe();
                sps.Height = (ushort)parser.ReadUe();
                uint conformanceWindowFlag = parser.ReadBit();
                if (conformanceWindowFlag != 0)
                {
                    parser.ReadUe(); // cf_left_offset
                    parser.ReadUe(); // cf_right_offset
                    parser.ReadUe(); // cf_top_offset
                    parser.ReadUe(); // cf_bottom_offset
                }

                // Bit depths are stored as coded, without adding 8.
                sps.BitDepthLuma = (byte)parser.ReadUe();
                sps.BitDepthChroma = (byte)parser.ReadUe();
            }
            catch (Exception e)
            {
                // Fields after the failing read keep their defaults.
                Logger.Instance.Log(LogContent.ErrorClient, "H265SpsParser.Parse()", e.ToString());
            }

            return sps;
        }

        public static ProfileTierLevel ParseProfileTierLevel(H265RbspParser parser, byte maxNumberSubLayers)
        {
            var ptl = new ProfileTierLevel
            {
                ProfileTierLevelParams = ParseProfileTierLevelParams(parser), // Sublayer
                LevelIdc = (byte)parser.ReadBits(8),
            };

            // With a count of 0, no sub-layer flags, reserved bits or sub-layer entries are read.
            if (maxNumberSubLayers > 0)
            {
                var subLayerProfilePresentFlag = new byte[maxNumberSubLayers];
                var subLayerLevelPresentFlag = new byte[maxNumberSubLayers];

                for (int i = 0; i < maxNumberSubLayers; i++)
                {
                    subLayerProfilePresentFlag[i] = (byte)parser.ReadBit();
                    subLayerLevelPresentFlag[i] = (byte)parser.ReadBit();
                }

                /// Skip reserved trailing bits in bit-stream
                for (int i = maxNumberSubLayers; i < 8; i++)
                {
                    // Flag pairs plus reserved pairs total 16 bits for any count up to 7; for 2
                    // sub-layers that is 4 flag bits and 6 reserved pairs.
                    parser.ReadBits(2);
                }

                // Every sub-layer gets a list entry, with null members where its present flag was
                // 0.
                for (int i = 0; i < maxNumberSubLayers; i++)
                {
                    var sub = new SublayerParams();
                    if (subLayerProfilePresentFlag[i] != 0)
                    {
                        sub.ProfileTierLevelParams = ParseProfileTierLevelParams(parser);
                    }

                    if (subLayerLevelPresentFlag[i] != 0)
                    {
                        sub.LevelIdc = (byte)parser.ReadBits(8);
                    }

                    ptl.SubLayersParams.Add(sub);
                }
            }

            return ptl;
        }

        /// <summary>
        /// H265 SPS Parsing contents of profile_tier_level
        /// </summary>
        public static ProfileTierLevelParams ParseProfileTierLevelParams(H265RbspParser parser)
        {
            var profileParams = new ProfileTierLevelParams();
            // The block is 88 bits: 2 + 1 + 5, 32 compatibility bits, then 48 constraint bits.
            profileParams.ProfileSpace = (byte)parser.ReadBits(2);
            profileParams.TierFlag = (byte)parser.ReadBits(1);
            profileParams.ProfileIdc = (byte)parser.ReadBits(5);
            profileParams.ProfileCompatibilityFlags = parser.ReadBits(32);

            byte indicatorFlags = (byte)parser.ReadBits(8);
            profileParams.ConstraintsFlags = indicatorFlags;

            byte constrainsFlags = (byte)parser.ReadBits(8);
            if (constrainsFlags != 0)
            {
                // Example: first byte 0x90 with second 0x00 stores 0x90; with second 0x01 it
                // stores 0x9001.
                profileParams.ConstraintsFlags = (uint)((indicatorFlags << 8) | constrainsFlags);
            }

            // 31 bits plus one finish the 48 constraint bits after the 16 already read.
            parser.ReadBits(31); // progressive_source_flag through frame_only_constraint_flag + reserved_zero_44bits
            parser.ReadBit();

            return profileParams;
        }
    }
}
