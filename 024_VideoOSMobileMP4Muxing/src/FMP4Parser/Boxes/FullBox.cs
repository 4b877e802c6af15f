using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Full box is design for simpler version and flags box fields
    /// </summary>
    public class FullBox : GenericDataBox
    {
        /// <summary>
        /// Version information
        /// </summary>
        public uint Version { get; set; }

        private uint _flags;

        /// <summary>
        /// Flags
        /// </summary>
        public uint Flags => _flags;

        /// <summary>
        /// Initialize full box (just wrapped box with version and flag support)
        /// </summary>
        public FullBox()
        {
            // The header is 12 bytes: size (4), type (4), then version (1) and flags (3).
            HeaderSize = 12;
        }

        /// <summary>
        /// Parse additional flags and version information
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="size"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        protected override uint ParseHeader(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint size, ref string type)
        {
            var readBytes = base.ParseHeader(buffer, startIndex, restInBoxSize, ref size, ref type);
            // Version and flags come straight after the plain 8-byte header, so the base header
            // has to be parsed first.
            var read = ParseVersionAndFlags(buffer, startIndex + readBytes, restInBoxSize - readBytes);
            return readBytes + read;
        }

        /// <summary>
        /// Read basic version and flags values from box
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <returns></returns>
        protected uint ParseVersionAndFlags(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            // Both the space left in the box and the space left in the buffer must hold the 4
            // bytes.
            if (restInBoxSize < 4 || buffer.Length - startIndex < 4)
            {
                throw new Exception("Not enough data");
            }
            Version = buffer[startIndex];
            // Flags take the 24 bits that follow the version byte.
            _flags = BoxHelper.ToUInt24(buffer, startIndex + 1);
            return 4;
        }

        /// <summary>
        /// Write version and flags to simple box (writing of box have many passes, so you can update any value),
        /// </summary>
        /// <param name="stream"></param>
        protected override void WriteHeader(Stream stream)
        {
            base.WriteHeader(stream);
            // Only the low byte of Version is written.
            stream.WriteByte((byte)Version);
            // Writes the three flag bytes. Flag bits above 24 are dropped.
            stream.Write(BoxHelper.Int24ToBuffer(_flags));
        }

        /// <summary>
        /// Set flag
        /// </summary>
        /// <param name="mask"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void SetFlag(uint mask)
        {
            _flags |= mask;
        }

        /// <summary>
        /// Reset flag
        /// </summary>
        /// <param name="mask"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void ResetFlag(uint mask)
        {
            _flags &= ~mask;
        }

        /// <summary>
        /// Set or reset flag according to value availability
        /// </summary>
        /// <param name="optionalParameter"></param>
        /// <param name="mask"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void SetResetFlag<T>(T? optionalParameter, uint mask) where T : struct
        {
            SetResetFlag(optionalParameter != null, mask);
        }

        /// <summary>
        /// Set or reset optinal flag
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="mask"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void SetResetFlag(bool condition, uint mask)
        {
            if (condition) SetFlag(mask);
            else ResetFlag(mask);
        }

        /// <summary>
        /// Test flag availability
        /// </summary>
        /// <param name="mask"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected bool IsSetFlag(uint mask)
        {
            // A value counts as set only when every bit in the mask is set.
            return (_flags & mask) == mask;
        }

        /// <summary>
        /// Read single numeric dake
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
        protected void Parse<T>(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, Func<byte[], uint, T> convertor, uint bytesInType, ref T? parameter, uint mask) where T : struct
        {
            // An optional field exists in the data only when its flag is set. When the flag is
            // clear, no bytes are used and the parameter stays as it was.
            if (IsSetFlag(mask))
            {
                // This subtraction is unsigned. If readBytes is already past restInBoxSize, it
                // wraps to a large number and the check passes.
                if (restInBoxSize - readBytes < bytesInType)
                {
                    throw new Exception("Not enough data in box");
                }
                parameter = convertor(buffer, (uint)(startIndex + readBytes));
                readBytes += bytesInType;
            }
        }

        /// <summary>
        /// Read single UInt32 value (4 bytes)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void ParseUInt32(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref uint? parameter, uint mask)
        {
            Parse(buffer, startIndex, restInBoxSize, ref readBytes, BoxHelper.ToUInt32, 4, ref parameter, mask);
        }

        /// <summary>
        /// Read single UInt64 value (8 bytes)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="readBytes"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void ParseUInt64(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref ulong? parameter, uint mask)
        {
            Parse(buffer, startIndex, restInBoxSize, ref readBytes, BoxHelper.ToUInt64, 8, ref parameter, mask);
        }

        /// <summary>
        /// Write single numeric value
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="convertor"></param>
        /// <param name="parameter"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void Write<T>(Stream stream, Func<T, byte[]> convertor, T? parameter, uint mask) where T : struct
        {
            if (IsSetFlag(mask))
            {
                // When the flag is set but the value is null, zero is written so the byte layout
                // still matches the flags.
                stream.Write(convertor(parameter ?? default(T)));
            }
        }

        /// <summary>
        /// Write single 64bit unsigned number
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void WriteInt64(Stream stream, ulong? value, uint mask)
        {
            Write(stream, BoxHelper.Int64ToBuffer, value, mask);
        }

        /// <summary>
        /// Write single 32bit unsigned number
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void WriteInt32(Stream stream, uint? value, uint mask)
        {
            Write(stream, BoxHelper.Int32ToBuffer, value, mask);
        }
    }
}
