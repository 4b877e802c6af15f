using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Generic data box class - supports internal data array parsing and raw array data write
    /// </summary>
    public class GenericDataBox : Box
    {
        /// <summary>
        /// This box can have data
        /// </summary>
        public override bool CanHaveData => true;

        /// <summary>
        /// Parse single type and return
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="convertor"></param>
        /// <param name="bytesInType"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Parse<T>(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, Func<byte[], uint, T> convertor, uint bytesInType, ref T parameter) where T : struct
        {
            // Unsigned subtraction: if readBytes is larger than restInBoxSize, the result wraps
            // and the check does not throw.
            if (restInBoxSize - readBytes < bytesInType)
            {
                throw new Exception("Not enough data in box");
            }
            // startIndex marks where the box data begins, and readBytes moves forward through it.
            parameter = convertor(buffer, (uint)(startIndex + readBytes));
            readBytes += bytesInType;
        }

        /// <summary>
        /// Parse byte array
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="parameter"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ParseByteArray(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, byte[] parameter)
        {
            var restLength = parameter.Length;
            if (restInBoxSize - readBytes < restLength)
            {
                throw new Exception("Not enough data in box");
            }
            // Fills exactly parameter.Length bytes, so the caller sizes the array to set how many
            // bytes are read.
            Array.Copy(buffer, startIndex + readBytes, parameter, 0, restLength);
            readBytes += (uint)restLength;
        }
        
        /// <summary>
        /// Parse single UInt8 value (1 bytes)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ParseUInt8(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref byte parameter)
        {
            Parse(buffer, startIndex, restInBoxSize, ref readBytes, BoxHelper.ToUInt8, 1, ref parameter);
        }

        /// <summary>
        /// Parse single UInt16 value (2 bytes)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ParseUInt16(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref ushort parameter)
        {
            Parse(buffer, startIndex, restInBoxSize, ref readBytes, BoxHelper.ToUInt16, 2, ref parameter);
        }

        /// <summary>
        /// Parse single UInt32 value (4 bytes)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ParseUInt32(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref uint parameter)
        {
            Parse(buffer, startIndex, restInBoxSize, ref readBytes, BoxHelper.ToUInt32, 4, ref parameter);
        }

        /// <summary>
        /// Parse single UInt64 value (8 bytes)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ParseUInt64(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref ulong parameter)
        {
            Parse(buffer, startIndex, restInBoxSize, ref readBytes, BoxHelper.ToUInt64, 8, ref parameter);
        }

        /// <summary>
        /// Parse date as uint64
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="dateTime"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ParseDateAsUInt64(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref DateTime dateTime)
        {
            ulong value = 0;
            ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref value);
            dateTime = BoxTimeConvertor.FromBoxTime(value);
        }

        /// <summary>
        /// Parse date as uint32
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="dateTime"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ParseDateAsUInt32(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref DateTime dateTime)
        {
            uint value = 0;
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref value);
            // A 32-bit box time is widened to the same seconds-since-1904 scale used for the
            // 64-bit form.
            dateTime = BoxTimeConvertor.FromBoxTime(value);
        }

        /// <summary>
        /// Parse utf8 string with zero terminator
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="parameter"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ParseUtf8String(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref string parameter)
        {
            uint stringLength = 0;
            // Scans up to the first zero byte or the end of the box, whichever comes first.
            for (; restInBoxSize - readBytes - stringLength > 0; stringLength++)
            {
                if (buffer[startIndex + readBytes + stringLength] == 0)
                {
                    break;
                }
            }
            parameter = Encoding.UTF8.GetString(buffer, (int)(startIndex + readBytes), (int)stringLength);
            // readBytes moves past the text and past the zero terminator when one is present,
            // matching GetUtf8StringLength, which counts the terminator as one byte.
            readBytes += stringLength;
            if (restInBoxSize - readBytes > 0)
            {
                readBytes++;
            }
        }

        /// <summary>
        /// Calculate length of utf8 string (zero terminator adds 1 to array length)
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint GetUtf8StringLength(string text)
        {
            //ReSharper disable once PossibleLossOfFraction
            return (uint)(Encoding.UTF8.GetBytes(text).Length + 1);
        }
    }
}
