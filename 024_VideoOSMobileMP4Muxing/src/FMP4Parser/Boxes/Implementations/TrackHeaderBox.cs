/*
 * Reads and writes the 'tkhd' track header. The FullBox Version picks the layout: 32-bit times and
 * duration for version 0, 64-bit for version 1. ParseData, WriteData and DataSize all branch on
 * Version, so it must hold the intended value before any of them runs. Duration is always held as
 * a ulong, widened on a version 0 read and cut to 32 bits on a version 0 write. The track flag
 * properties map onto the FullBox flag bits 1, 2 and 4.
 */
using System;
using System.IO;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Contains the track level information.
    /// </summary>
    public class TrackHeaderBox : FullBox
    {
        /// <summary>
        /// Separate bits that can be combined, so 3 means the track is both enabled and in the
        /// movie.
        /// </summary>
        public const uint TrackEnabledFlag = 1;
        public const uint TrackInMovieFlag = 2;
        public const uint TrackInPreviewFlag = 4;

        public DateTime CreationTime;
        public DateTime ModificationTime;
        public uint TrackId;
        private uint _reserved_0;
        private readonly uint[] _reserved_1 = new uint[2];
        public ulong Duration;
        public ushort Layer;
        public ushort AlternateGroup;
        public ushort Volume;
        private ushort _reserved_2;

        /// <summary>
        /// The unity matrix: 0x00010000 is 1.0 in 16.16 form, and the last entry 0x40000000 is 1.0
        /// in 2.30 form.
        /// </summary>
        public readonly uint[] Matrix =
            {0x00010000, 0, 0, 0, 0x00010000, 0, 0, 0, 0x40000000};

        /// <summary>
        /// Each dimension is split into an integer and a fraction half. For example, 1920.5 is
        /// Width 1920 with WidthFraction 0x8000.
        /// </summary>
        public ushort Width;          // 16.16 fixed point track width
        public ushort WidthFraction;
        public ushort Height;         // 16.16 fixed point track height
        public ushort HeightFraction;

        public TrackHeaderBox()
        {
            BoxType = "tkhd";
        }

        #region Parse

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            if (Version == 1)
            {
                // The version 1 branch reads 8 + 8 + 4 + 4 + 8 = 32 bytes.
                ParseDateAsUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref CreationTime);
                ParseDateAsUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref ModificationTime);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref TrackId);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _reserved_0);
                ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref Duration);
            }
            else
            {
                ParseDateAsUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref CreationTime);
                ParseDateAsUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref ModificationTime);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref TrackId);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _reserved_0);
                // The 32-bit duration is read into a local first because the field is 64-bit.
                uint shortDuration = 0;
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref shortDuration);
                Duration = shortDuration;
            }

            // Reads the two reserved words in place, 8 bytes.
            for (int i = 0; i < _reserved_1.Length; i++)
            {
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _reserved_1[i]);
            }

            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref Layer);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref AlternateGroup);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref Volume);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref _reserved_2);
            // Overwrites the default matrix with the nine values from the stream.
            for (int i = 0; i < Matrix.Length; i++)
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref Matrix[i]);

            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref Width);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref WidthFraction);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref Height);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref HeightFraction);
            return readBytes;
        }

        #endregion

        #region Write

        protected override void WriteData(Stream stream)
        {
            if (Version == 1)
            {
                stream.WriteDateAsUInt64(CreationTime);
                stream.WriteDateAsUInt64(ModificationTime);
                stream.WriteUInt32(TrackId);
                stream.WriteUInt32(_reserved_0);
                stream.WriteUInt64(Duration);
            }
            else
            {
                stream.WriteDateAsUInt32(CreationTime);
                stream.WriteDateAsUInt32(ModificationTime);
                stream.WriteUInt32(TrackId);
                stream.WriteUInt32(_reserved_0);
                // Only the low 32 bits are written, so 0x100000005 goes out as 5. Longer durations
                // need Version 1.
                stream.WriteUInt32((uint) Duration);
            }

            foreach (uint value in _reserved_1)
                stream.WriteUInt32(value);

            stream.WriteUInt16(Layer);
            stream.WriteUInt16(AlternateGroup);
            stream.WriteUInt16(Volume);
            stream.WriteUInt16(_reserved_2);

            foreach (uint value in Matrix)
                stream.WriteUInt32(value);

            stream.WriteUInt16(Width);
            stream.WriteUInt16(WidthFraction);
            stream.WriteUInt16(Height);
            stream.WriteUInt16(HeightFraction);
        }

        #endregion

        #region DataSize

        private uint GetDataSize()
        {
            uint size = 0;

            if (Version == 1)
            {
                size += 8; // creation_time 64
                size += 8; // modification_time 64
                size += 4; // track id
                size += 4; // _reserved_0
                size += 8; // duration 64 
            }
            else
            {
                size += 4; // creation_time 32
                size += 4; // modification_time 32
                size += 4; // track id
                size += 4; // _reserved_0
                size += 4; // duration 32 
            }

            // 4 × 2 = 8 bytes of reserved words, and below that 4 × 9 = 36 bytes of matrix.
            size += (uint) (4 * _reserved_1.Length);
            size += 2; // layer
            size += 2; // alternate group
            size += 2; // volume
            size += 2; // _reserved_2
            size += (uint) (4 * Matrix.Length);
            // Each 4 covers the integer half and the fraction half of one dimension.
            size += 4; // width
            size += 4; // height

            // The total comes to 80 bytes for version 0 and 92 for version 1.
            return size;
        }

        public override uint DataSize => GetDataSize();

        #endregion

        public bool TrackEnabled
        {
            // Reads and sets bits in the FullBox flags, so the value is also written as part of
            // the flags.
            get => IsSetFlag(TrackEnabledFlag);
            set => SetResetFlag(value, TrackEnabledFlag);
        }

        public bool TrackInMovie
        {
            get => IsSetFlag(TrackInMovieFlag);
            set => SetResetFlag(value, TrackInMovieFlag);
        }

        public bool TrackInPreview
        {
            get => IsSetFlag(TrackInPreviewFlag);
            set => SetResetFlag(value, TrackInPreviewFlag);
        }
    }
}
