/*
 * Extends IBox with reading from a byte buffer within maxSize, writing to a stream, and parent and
 * child links that form a box tree.
 */
using System.Collections.Generic;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    public interface IBoxParse : IBox
    {
        uint InitFromBuffer(byte[] buffer, uint startIndex, uint maxSize, IBoxFactory boxFactory);

        void WriteToStream(Stream steam);

        IBoxParse Parent { get; set; }
        IList<IBoxParse> Children { get; }
    }
}
