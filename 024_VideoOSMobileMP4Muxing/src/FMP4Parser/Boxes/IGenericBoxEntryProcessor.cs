/*
 * Parses one entry of type T from a buffer, adds the bytes it read to readBytes by ref, and writes
 * an entry back out.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    public interface IGenericBoxEntryProcessor<T>
    {
        uint DataSize { get; }
        T ParseData(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes);
        void WriteToStream(Stream stream, T entry);
    }
}
