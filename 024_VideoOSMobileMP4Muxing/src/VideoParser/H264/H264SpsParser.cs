/*
 * Decodes an H.264 SPS NAL unit into profile, constraint and level bytes plus the cropped picture
 * width and height. Parse strips emulation prevention bytes first, then reads every syntax element
 * in bitstream order, including those it discards, because each variable-length field shifts the
 * position of all later ones. Any read failure is logged and the partly filled object is still
 * returned.
 */
using System;
using VideoOS.Mobile.Portable.Log;

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H264
{

    public static class H264SpsParser
    {
        /// <summary>
        /// Parse an sps rbsp
        /// </summary>
        /// <param name="pStart"></param>
        /// <returns></returns>
        public static H264SpsRbsp Parse(byte[] pStart)
        {
            var sps = new H264SpsRbsp();
            // Data keeps the input as given, still including emulation prevention bytes.
            sps.Data = pStart;
            try
            {
                // Starting at bit 0 means the array must begin with the NAL header byte, not a
                // start code.
                var parser = new H264RbspParser(pStart, 0, EmulationPrevention.Remove);
                uint frameCropLeftOffset = 0;
                uint frameCropRightOffset = 0;
                uint frameCropTopOffset = 0;
                uint frameCropBottomOffset = 0;
                parser.ReadNalUnit(sps);
                sps.ProfileIdc = (byte)parser.ReadBits(8);
                sps.Constrains = (byte)parser.ReadBits(8);
                sps.LevelIdc = (byte)parser.ReadBits(8);
                parser.ReadUe(); // seq_parameter_set_id
                // Only these profile values carry the chroma, bit depth and scaling matrix fields
                // that follow.
                if (sps.ProfileIdc == 100 || sps.ProfileIdc == 110 || sps.ProfileIdc == 122 || sps.ProfileIdc == 244 || sps.ProfileIdc == 44 || sps.ProfileIdc == 83 || sps.ProfileIdc == 86 || sps.ProfileIdc == 118)
                {
                    var chromaFormatIdc = parser.ReadUe();
                    if (chromaFormatIdc == 3)
                        parser.ReadBit(); // residual_colour_transform_flag
                    parser.ReadUe(); // bit_depth_luma_minus8
                    parser.ReadUe(); // bit_depth_chroma_minus8
                    parser.ReadBit(); // qpprime_y_zero_transform_bypass_flag

                    var seqScalingMatrixPresentFlag = parser.ReadBit();
                    if (seqScalingMatrixPresentFlag != 0)
                    {
                        // Eight lists are checked; lists 0 to 5 hold 16 entries, lists 6 and 7
                        // hold 64.
                        for (int i = 0; i < 8; i++)
                        {
                            var seqScalingListPresentFlag = parser.ReadBit();
                            if (seqScalingListPresentFlag == 0)
                                continue;

                            int sizeOfScalingList = (i < 6) ? 16 : 64;
                            int lastScale = 8;
                            int nextScale = 8;

                            for (int j = 0; j < sizeOfScalingList; j++)
                            {
                                // Once nextScale reaches 0 no more deltas are read for that list.
                                // Example: lastScale 8 and delta -8 give (8 - 8 + 256) % 256 = 0,
                                // so the remaining entries consume no bits.
                                if (nextScale != 0)
                                {
                                    var deltaScale = parser.ReadSe();
                                    nextScale = (lastScale + deltaScale + 256) % 256;
                                }

                                lastScale = (nextScale == 0) ? lastScale : nextScale;
                            }
                        }
                    }
                }

                parser.ReadUe(); // log2_max_frame_num_minus4

                var picOrderCountType = (int)parser.ReadUe(); // pic_order_cnt_type
                if (picOrderCountType == 0)
                {
                    parser.ReadUe(); // log2_max_pic_order_cnt_lsb_minus4
                }
                else if (picOrderCountType == 1)
                {
                    parser.ReadBit(); // delta_pic_order_always_zero_flag
                    parser.ReadSe(); // offset_for_non_ref_pic
                    parser.ReadSe(); // offset_for_top_to_bottom_field

                    uint numRefFrames = parser.ReadUe(); // num_ref_frames_in_pic_order_cnt_cycle
                    // The count comes from the stream; each pass consumes one se(v) value.
                    for (int i = 0; i < numRefFrames; i++)
                    {
                        parser.ReadSe(); // offset_for_ref_frame[i]
                    }
                }

                parser.ReadUe(); // num_ref_frames
                parser.ReadBit(); // gaps_in_frame_num_value_allowed_flag

                var picWidthInMbsMinus1 = parser.ReadUe();
                var picHeightInMapUnitsMinus1 = parser.ReadUe();
                var frameMbsOnlyFlag = parser.ReadBit();
                // This extra flag is present only when frame_mbs_only_flag is 0.
                if (frameMbsOnlyFlag == 0)
                {
                    parser.ReadBit(); // mb_adaptive_frame_field_flag
                }
                // direct_8x8_inference_flag, read and discarded.
                parser.ReadBit();
                var frameCroppingFlag = parser.ReadBit();
                if (frameCroppingFlag != 0)
                {
                    frameCropLeftOffset = parser.ReadUe();
                    frameCropRightOffset = parser.ReadUe();
                    frameCropTopOffset = parser.ReadUe();
                    frameCropBottomOffset = parser.ReadUe();
                }
                // Any VUI data after this flag is not read, since width and height need nothing
                // beyond this point.
                parser.ReadBit(); // vui_parameters_present_flag

                // Each crop unit removes two pixels. Example: picWidthInMbsMinus1 119 with no
                // cropping gives 120 * 16 = 1920.
                sps.Width = (ushort)((picWidthInMbsMinus1 + 1) * 16 - frameCropLeftOffset * 2 - frameCropRightOffset * 2);
                // 2 - frameMbsOnlyFlag doubles the map-unit height when it is 0. Example: flag 1,
                // picHeightInMapUnitsMinus1 67 and bottom offset 4 give 68 * 16 - 8 = 1080.
                sps.Height = (ushort)((2 - frameMbsOnlyFlag) * (picHeightInMapUnitsMinus1 + 1) * 16 - (frameCropTopOffset * 2) - (frameCropBottomOffset * 2));
            }
            catch (Exception ex)
            {
                // Fields not reached before the failure keep their default zero values.
                Logger.Instance.Log(LogContent.ErrorClient, "H264SpsParser.Parse()", ex.ToString());
            }

            return sps;
        }
    }
}
