using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Generic entry count box (FullBox + ULongEntry)
    /// </summary>
    public class GenericEntryCountBox : FullBox
    {
        /// <summary>
        /// Basic entry count value
        /// </summary>
        public uint EntryCount;

        /// <summary>
        /// Data size
        /// </summary>
        public override uint DataSize => 4;

        /// <summary>
        /// Base box type constructor
        /// </summary>
        /// <param name="boxType"></param>
        public GenericEntryCountBox(string boxType)
        {
            BoxType = boxType;
        }

        /// <summary>
        /// Parse data from box
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <returns></returns>
        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            var readBytes = (uint)0;
            // The entry count is the first four bytes after the version and flags.
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref EntryCount);
            return readBytes;
        }

        /// <summary>
        /// Write data to box
        /// </summary>
        /// <param name="stream"></param>
        protected override void WriteData(Stream stream)
        {
            stream.WriteUInt32(EntryCount);
        }
    }
}
