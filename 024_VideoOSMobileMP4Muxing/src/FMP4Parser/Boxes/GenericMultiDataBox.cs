using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Data holder
    /// </summary>
    public class GenericMultiDataBoxData : IGenericMultiDataBoxData
    {
        /// <summary>
        /// Buffer
        /// </summary>
        public byte[] Buffer { get; set; }

        /// <summary>
        /// Start index in buffer
        /// </summary>
        public uint StartIndex { get; set; }

        /// <summary>
        /// Data count in buffer
        /// </summary>
        public uint DataCount { get; set; }
    }

    /// <summary>
    /// Box with multi data support
    /// </summary>
    public class GenericMultiDataBox : GenericDataBox
    {
        /// <summary>
        /// Internal list of data buffers
        /// </summary>
        private readonly List<GenericMultiDataBoxData> _datas = new List<GenericMultiDataBoxData>();

        /// <summary>
        /// Box with custom boxType
        /// </summary>
        /// <param name="boxType"></param>
        public GenericMultiDataBox(string boxType)
        {
            BoxType = boxType;
        }

        /// <summary>
        /// Data size
        /// </summary>
        public override uint DataSize => (uint)_datas.Sum(data => data.DataCount);

        /// <summary>
        /// Parse data
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <returns></returns>
        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            // Keeps a reference to the caller's buffer rather than a copy, so that buffer must not
            // change before the box is written.
            _datas.Add(new GenericMultiDataBoxData
            {
                Buffer = buffer,
                StartIndex = startIndex,
                DataCount = restInBoxSize
            });
            // Takes all of the rest of the box as raw payload.
            return restInBoxSize;
        }

        /// <summary>
        /// Write data
        /// </summary>
        /// <param name="stream"></param>
        protected override void WriteData(Stream stream)
        {
            foreach (var data in _datas)
            {
                // Writes every saved range in the order it was added, which matches DataSize.
                stream.Write(data.Buffer, (int)data.StartIndex, (int)data.DataCount);
            }
        }

        /// <summary>
        /// Data accessor
        /// </summary>
        public IList<GenericMultiDataBoxData> Datas => _datas;
    }
}
