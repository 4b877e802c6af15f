using System.Collections.Generic;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Generic entries box takes any entry from list of entries, every entry is processed with processor,
    /// which can parse and write data to and from streams
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class GenericEntriesBox<T> : GenericEntryCountBox where T : class
    {
        /// <summary>
        /// Processor for box entries
        /// </summary>
        private readonly IGenericBoxEntryProcessor<T> _processor;

        /// <summary>
        /// Parsed entries
        /// </summary>
        private readonly List<T> _entries = new List<T>();

        /// <summary>
        /// Create generic box type with processor
        /// </summary>
        /// <param name="boxType"></param>
        /// <param name="processor"></param>
        public GenericEntriesBox(string boxType, IGenericBoxEntryProcessor<T> processor) : base(boxType)
        {
            _processor = processor;
        }

        /// <summary>
        /// Calculate data size
        /// </summary>
        public override uint DataSize => base.DataSize + EntryCount * _processor.DataSize;

        /// <summary>
        /// Parse data
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <returns></returns>
        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            var readBytes = (uint)0;
            readBytes += base.ParseData(buffer, startIndex, restInBoxSize);
            // Each entry moves readBytes forward. A count that claims more entries than the data
            // holds throws inside the processor.
            for (var i = 0; i < EntryCount; i++)
            {
                var entry = _processor.ParseData(buffer, startIndex, restInBoxSize, ref readBytes);
                _entries.Add(entry);
            }
            return readBytes;
        }

        /// <summary>
        /// Write data to boxes stream
        /// </summary>
        /// <param name="stream"></param>
        protected override void WriteData(Stream stream)
        {
            base.WriteData(stream);
            // Writes EntryCount entries. If EntryCount is set above the list size, this throws.
            // Use AddEntry to keep the two in step.
            for (var i = 0; i < EntryCount; i++)
            {
                _processor.WriteToStream(stream, _entries[i]);
            }
        }

        /// <summary>
        /// Accessor to entries
        /// </summary>
        public IReadOnlyList<T> Entries => _entries;

        /// <summary>
        /// Add element to stream
        /// </summary>
        /// <param name="entry"></param>
        public void AddEntry(T entry)
        {
            _entries.Add(entry);
            EntryCount = (uint)_entries.Count;
        }
    }
}
