using System.Collections.Generic;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H264
{
    public class H264FrameTypeRbspParser
    {
        enum SliceType
        {
            SingleP = 0,
            SingleB = 1,
            SingleI = 2,
            SingleSp = 3,
            SingleSi = 4,
            RepeatP = 5,
            RepeatB = 6,
            RepeatI = 7,
            RepeatSp = 8,
            RepeatSi = 9
        }

        /// <summary>
        /// Values 5 to 9 map as 0 to 4 do; SP counts as P and SI as I.
        /// </summary>
        static readonly Dictionary<SliceType, FrameType> SliceTypeToFrameType = new Dictionary<SliceType, FrameType>()
        {
            {SliceType.SingleP, FrameType.P},
            {SliceType.SingleB, FrameType.B},
            {SliceType.SingleI, FrameType.I},
            {SliceType.SingleSp, FrameType.P},
            {SliceType.SingleSi, FrameType.I},
            {SliceType.RepeatP, FrameType.P},
            {SliceType.RepeatB, FrameType.B},
            {SliceType.RepeatI, FrameType.I},
            {SliceType.RepeatSp, FrameType.P},
            {SliceType.RepeatSi, FrameType.I}
        };

        public static FrameType Parse(byte[] data, int startIndex)
        {
            // No convertor is passed, so emulation prevention bytes stay in the bits being read.
            var parser = new H264RbspParser(data, startIndex, null);

            // Only EndOfStreamException is caught; the InvalidDataException that ReadNalUnit
            // throws on a set forbidden bit leaves Parse.
            try
            {
                var nalHeader = parser.ReadNalUnit();
                if (nalHeader.NalUnitType == (byte)H264NaluType.Idr)
                    return FrameType.I;

                if (nalHeader.NalUnitType == (byte)H264NaluType.NonIdr || nalHeader.NalUnitType == (byte)H264NaluType.DataPortionA)
                {
                    parser.ReadUe(); // Skip first MB in the slice!
                    var sliceType = (SliceType)parser.ReadUe();

                    if (SliceTypeToFrameType.ContainsKey(sliceType))
                        return SliceTypeToFrameType[sliceType];
                }
            }
            catch (EndOfStreamException)
            {
                return FrameType.Unknown;
            }

            return FrameType.Unknown;
        }
    }
}
