/*
 * Reads and writes the 'vmhd' video media header. Its data is a 16-bit graphics mode followed by
 * three 16-bit opcolor values, 8 bytes in all. New instances start with flags set to 1.
 */
using System.IO;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class VideoMediaHeaderBox : FullBox
    {
        /// <summary>
        /// Index names for the three OpColor components.
        /// </summary>
        public enum Colors
        {
            Red = 0,
            Green = 1,
            Blue = 2
        }

        public ushort GraphicsMode;
        /// <summary>
        /// A fixed three-element array, filled in place when parsing.
        /// </summary>
        public readonly ushort[] OpColor = new ushort[3];

        public VideoMediaHeaderBox()
        {
            BoxType = "vmhd";
            SetFlag(1);
        }

        #region Parse

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref GraphicsMode);
            for (int i = 0; i < OpColor.Length; i++)
            {
                ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref OpColor[i]);
            }

            return readBytes;
        }

        #endregion

        #region Write

        protected override void WriteData(Stream stream)
        {
            stream.WriteUInt16(GraphicsMode);
            foreach (ushort val in OpColor)
                stream.WriteUInt16(val);
        }

        #endregion


        public override uint DataSize => GetDataSize();

        private uint GetDataSize()
        {
            // 2 + 2 × 3 = 8 bytes.
            return (uint)(2 + (2 * OpColor.Length));
        }
    }
}
