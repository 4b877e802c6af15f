/*
 * Stream writers that turn values into big-endian bytes through BoxHelper and write each buffer
 * whole.
 */
using System;
using System.IO;
using System.Text;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Big-endian writers used by the boxes' WriteData.
    /// </summary>
    public static class StreamExtensions
    {
        /// <summary>
        /// Writes the entire array from offset 0; an empty array writes nothing.
        /// </summary>
        public static void Write(this Stream stream, byte[] buffer)
        {
            stream.Write(buffer, 0, buffer.Length);
        }

        public static void WriteUInt16(this Stream stream, ushort value)
        {
            stream.Write(BoxHelper.Int16ToBuffer(value));
        }

        public static void WriteUInt32(this Stream stream, uint value)
        {
            stream.Write(BoxHelper.Int32ToBuffer(value));
        }

        public static void WriteUInt64(this Stream stream, ulong value)
        {
            stream.Write(BoxHelper.Int64ToBuffer(value));
        }

        public static void WriteDateAsUInt32(this Stream stream, DateTime dateTime)
        {
            // The cast to uint fits the converted time into the 4-byte field; WriteDateAsUInt64
            // writes it unnarrowed.
            stream.WriteUInt32((uint)dateTime.ToBoxTime());
        }

        public static void WriteDateAsUInt64(this Stream stream, DateTime dateTime)
        {
            stream.WriteUInt64(dateTime.ToBoxTime());
        }

        /// <summary>
        /// UTF-8 bytes and a zero terminator, as GenericDataBox.GetUtf8StringLength counts them.
        /// </summary>
        public static void WriteStringAsUtf8(this Stream stream, string text)
        {
            // Writes no byte-order mark, only the encoded characters.
            stream.Write(Encoding.UTF8.GetBytes(text));
            // The terminator is written even for an empty string, which therefore takes exactly
            // one byte.
            stream.WriteByte(0);
        }
    }
}
