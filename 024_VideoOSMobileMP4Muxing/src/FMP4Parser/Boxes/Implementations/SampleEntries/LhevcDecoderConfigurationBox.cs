/*
 * Reuses the full hvcC layout under box type 'lhvC' and adds a trailing 16-bit OperationPointIdx.
 * Parsing, writing and sizing each run the base version first and then handle these two extra
 * bytes.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{
    /// <summary>
    /// ISO/IEC 14496-15:2017(E) - 9.3.3.1.2 Syntax
    /// </summary>
    public class LhevcDecoderConfigurationBox : HevcDecoderConfigurationBox
    {
        public ushort OperationPointIdx;

        public LhevcDecoderConfigurationBox()
        {
            BoxType = "lhvC";
        }

        #region Parse

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = base.ParseData(buffer, startIndex, restInBoxSize);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref OperationPointIdx);
            return readBytes;
        }

        #endregion

        #region Write

        protected override void WriteData(Stream stream)
        {
            base.WriteData(stream);
            stream.WriteUInt16(OperationPointIdx);
        }

        #endregion


        /// <summary>
        /// With no NAL unit arrays the size is 23 + 2 = 25 bytes.
        /// </summary>
        public override uint DataSize => 2 + base.GetDataSize();
    }
}
