using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Static box helper for binary reading/writing
    /// </summary>
    public static class BoxHelper
    {
        /// <summary>
        /// Parse box size and type
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="maxSize"></param>
        /// <param name="size"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static uint ParseSizeAndType(byte[] buffer, uint startIndex, uint maxSize, ref uint size, ref string type)
        {
            // The check covers the buffer as a whole, not the bytes left after startIndex, so a
            // short tail can still make the reads below run past the end.
            if (buffer.Length < 8)
            {
                throw new Exception("Parse error - buffer size < 8");
            }
            // Size is the first four bytes of the box, read big-endian, and counts the 8 header
            // bytes as well, so a box holding 16 bytes of payload reads 24.
            size = ToUInt32(buffer, startIndex);
            if (size > buffer.Length - startIndex)
            {
                throw new Exception("Parse error (len)");
            }
            if (size > maxSize)
            {
                throw new Exception("Parse error (maxSize)");
            }
            // The type is the four ASCII characters right after the size, as in "ftyp" or "mdat".
            type = Encoding.ASCII.GetString(buffer, (int)startIndex + 4, 4);
            // The return value is the number of header bytes taken here, which callers add to
            // their read position.
            return 8;
        }

        /// <summary>
        /// Change 8 bytes of buffer to unsigned 64bit number
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ulong ToUInt64(byte[] buffer, uint startIndex)
        {
            // ReSharper disable once PossibleLossOfFraction
            return ((ulong)buffer[startIndex + 0] << 8 * 7) + ((ulong)buffer[startIndex + 1] << 8 * 6) + ((ulong)buffer[startIndex + 2] << 8 * 5) + ((ulong)buffer[startIndex + 3] << 8 * 4) + ((ulong)buffer[startIndex + 4] << 8 * 3) + ((ulong)buffer[startIndex + 5] << 8 * 2) + ((ulong)buffer[startIndex + 6] << 8 * 1) + ((ulong)buffer[startIndex + 7] << 8 * 0);
        }

        /// <summary>
        /// Change 4 bytes of buffer to unsigned 32bit number
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint ToUInt32(byte[] buffer, uint startIndex)
        {
            // Big-endian: bytes 00 00 01 02 give 0x00000102, which is 258.
            return ((uint)buffer[startIndex + 0] << 8 * 3) + ((uint)buffer[startIndex + 1] << 8 * 2) + ((uint)buffer[startIndex + 2] << 8 * 1) + ((uint)buffer[startIndex + 3] << 8 * 0);
        }

        /// <summary>
        /// Change 4bytes of string to unsigned 32bit, usefull for basic 4ByteSize string checks
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint ToUInt32(string data)
        {
            // This packs a four-character code into the same number that would be read from a box,
            // so a brand or handler read from a box can be compared directly. Only the first four
            // bytes are used, and a string shorter than four characters throws.
            return ToUInt32(Encoding.ASCII.GetBytes(data), 0);
        }

        /// <summary>
        /// Change 3 bytes of buffer to unsigned 24bit number
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint ToUInt24(byte[] buffer, uint startIndex)
        {
            // Big-endian 24-bit read: bytes 01 02 03 give 0x010203. The result always fits in the
            // lower 24 bits.
            return ((uint)buffer[startIndex + 0] << 16) + ((uint)buffer[startIndex + 1] << 8) + (uint)buffer[startIndex + 2];
        }

        /// <summary>
        /// Change 2 bytes of buffer to unsigned 16bit number
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ushort ToUInt16(byte[] buffer, uint startIndex)
        {
            // Bytes 12 34 give 0x1234.
            return (ushort)((buffer[startIndex + 0] << 8) + buffer[startIndex + 1]);
        }

        /// <summary>
        /// Returns first byte in buffer
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static byte ToUInt8(byte[] buffer, uint startIndex)
        {
            return buffer[startIndex + 0];
        }

        /// <summary>
        /// Change unsigned 16bit number to buffer 2 bytes from start index
        /// </summary>
        /// <param name="value"></param>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Int16ToBuffer(ushort value, byte[] buffer, uint startIndex)
        {
            buffer[startIndex + 0] = (byte)((value >> 8) & 0xFF);
            buffer[startIndex + 1] = (byte)(value & 0xFF);
        }

        /// <summary>
        /// Change unsigned 16bit number to 2byte array
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static byte[] Int16ToBuffer(ushort value)
        {
            var result = new byte[2];
            Int16ToBuffer(value, result, 0);
            return result;
        }

        /// <summary>
        /// Change unsigned 24bit number to buffer 3 bytes from start index
        /// </summary>
        /// <param name="value"></param>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Int24ToBuffer(uint value, byte[] buffer, uint startIndex)
        {
            // Only the lower 24 bits of value are written. Any higher bits are dropped, so
            // 0x01ABCDEF is written as AB CD EF.
            buffer[startIndex + 0] = (byte)((value >> 16) & 0xFF);
            buffer[startIndex + 1] = (byte)((value >> 8) & 0xFF);
            buffer[startIndex + 2] = (byte)((value >> 0) & 0xFF);
        }

        /// <summary>
        /// Change 24bit unsigned number to 3byte array
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static byte[] Int24ToBuffer(uint value)
        {
            var result = new byte[3];
            Int24ToBuffer(value, result, 0);
            return result;
        }

        /// <summary>
        /// Change unsigned 32bit number to buffer 4 bytes from start index
        /// </summary>
        /// <param name="value"></param>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Int32ToBuffer(uint value, byte[] buffer, uint startIndex)
        {
            buffer[startIndex + 0] = (byte)((value >> 24) & 0xFF);
            buffer[startIndex + 1] = (byte)((value >> 16) & 0xFF);
            buffer[startIndex + 2] = (byte)((value >> 8) & 0xFF);
            buffer[startIndex + 3] = (byte)((value >> 0) & 0xFF);
        }

        /// <summary>
        /// Change 32bit unsigned number to 4byte array
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static byte[] Int32ToBuffer(uint value)
        {
            var result = new byte[4];
            Int32ToBuffer(value, result, 0);
            return result;
        }

        /// <summary>
        /// Change unsigned 64bit number to buffer 8 bytes from start index
        /// </summary>
        /// <param name="value"></param>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Int64ToBuffer(ulong value, byte[] buffer, uint startIndex)
        {
            buffer[startIndex + 0] = (byte)((value >> 56) & 0xFF);
            buffer[startIndex + 1] = (byte)((value >> 48) & 0xFF);
            buffer[startIndex + 2] = (byte)((value >> 40) & 0xFF);
            buffer[startIndex + 3] = (byte)((value >> 32) & 0xFF);
            buffer[startIndex + 4] = (byte)((value >> 24) & 0xFF);
            buffer[startIndex + 5] = (byte)((value >> 16) & 0xFF);
            buffer[startIndex + 6] = (byte)((value >> 8) & 0xFF);
            buffer[startIndex + 7] = (byte)((value >> 0) & 0xFF);
        }

        /// <summary>
        /// Chane 64bit unsigned number to 8byte array
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static byte[] Int64ToBuffer(ulong value)
        {
            var result = new byte[8];
            Int64ToBuffer(value, result, 0);
            return result;
        }

        /// <summary>
        /// Change string to ascii byte array
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static byte[] BoxTypeToBuffer(string type)
        {
            // This gives one byte per character, so a box type has to be exactly four ASCII
            // characters to fill the header field.
            return Encoding.ASCII.GetBytes(type);
        }
    }
}
