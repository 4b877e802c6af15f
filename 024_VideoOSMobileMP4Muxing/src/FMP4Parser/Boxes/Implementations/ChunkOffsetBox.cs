using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Chunk Offset Box
    /// </summary>
    public class ChunkOffsetBoxEntry
    {
        /// <summary>
        /// Chunk offset value (unsigned 32bit long)
        /// </summary>
        public uint ChunkOffset;
    }

    /// <summary>
    /// Chunk offset box entry processor
    /// </summary>
    public class ChunkOffsetBoxEntryProcessor : IGenericBoxEntryProcessor<ChunkOffsetBoxEntry>
    {
        /// <summary>
        /// Data size
        /// </summary>
        public uint DataSize => 4;

        /// <summary>
        /// Parse data
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <returns></returns>
        public ChunkOffsetBoxEntry ParseData(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes)
        {
            var result = new ChunkOffsetBoxEntry();
            // Each entry is a single big-endian 32-bit offset, matching DataSize of 4.
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref result.ChunkOffset);
            return result;
        }

        /// <summary>
        /// Save data to stream
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="entry"></param>
        public void WriteToStream(Stream stream, ChunkOffsetBoxEntry entry)
        {
            stream.WriteUInt32(entry.ChunkOffset);
        }
    }

    /// <summary>
    /// Chunk offset box listing sample chunk absolute offset in file
    /// </summary>
    public class ChunkOffsetBox : GenericEntriesBox<ChunkOffsetBoxEntry>
    {
        public ChunkOffsetBox() : base("stco", new ChunkOffsetBoxEntryProcessor())
        {
            
        }
    }
}
