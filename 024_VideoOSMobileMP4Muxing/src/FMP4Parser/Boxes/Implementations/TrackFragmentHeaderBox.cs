/*
 * Handles a "tfhd" box, where the track id is always present and other fields exist only when
 * their bit is set in the box flags. Parse and write pass each field's bit to the shared helpers,
 * so the flags decide what is read or written. Each property setter updates its flag bit through
 * SetResetFlag as well as the field. GetDataSize instead tests the fields for null, so the two
 * views agree only while fields are changed through the properties. The two boolean properties
 * occupy no bytes; they only mirror flag bits.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class TrackFragmentHeaderBox : FullBox
    {
        /// <summary>
        /// Bit masks for the box flags. The lower bits mark optional fields, and the two highest
        /// only carry meaning in the flags.
        /// </summary>
        public const uint BaseDataOffsetPresentFlag = 0x000001;
        public const uint SampleDescriptionIndexPresent = 0x000002;
        public const uint DefaultSampleDurationPresent = 0x000008;
        public const uint DefaultSampleSizePresent = 0x000010;
        public const uint DefaultSampleFlagsPresent = 0x000020;
        public const uint DurationIsEmptyFlag = 0x010000;
        public const uint DefaultBaseIsMoofFlag = 0x020000;

        /// <summary>
        /// Each nullable field is null exactly when its presence bit is clear, as long as it is set
        /// through its property.
        /// </summary>
        private uint _trackId;
        private ulong? _baseDataOffset;
        private uint? _sampleDescriptionIndex;
        private uint? _defaultSampleDuration;
        private uint? _defaultSampleSize;
        private uint? _defaultSampleFlags;
        private bool _durationIsEmpty;
        private bool _defaultBaseIsMoof;

        public override bool CanHaveData
        {
            get { return true; }
        }

        public override uint DataSize
        {
            get { return GetDataSize(); }
        }

        public TrackFragmentHeaderBox()
        {
            BoxType = "tfhd";
        }

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            // Field order must match WriteData and the bit order: track id, base data offset,
            // description index, duration, size, flags.
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _trackId);
            ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref _baseDataOffset, BaseDataOffsetPresentFlag);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _sampleDescriptionIndex, SampleDescriptionIndexPresent);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _defaultSampleDuration, DefaultSampleDurationPresent);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _defaultSampleSize, DefaultSampleSizePresent);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _defaultSampleFlags, DefaultSampleFlagsPresent);
            // These two bits add no bytes to the payload, so they are read straight from the flags
            // after the optional fields.
            _durationIsEmpty = IsSetFlag(DurationIsEmptyFlag);
            _defaultBaseIsMoof = IsSetFlag(DefaultBaseIsMoofFlag);
            return readBytes;
        }

        protected override void WriteData(Stream stream)
        {
            // The track id is written unconditionally. The remaining fields appear only when their
            // flag bit is set.
            stream.WriteUInt32(TrackId);
            WriteInt64(stream, _baseDataOffset, BaseDataOffsetPresentFlag);
            WriteInt32(stream, _sampleDescriptionIndex, SampleDescriptionIndexPresent);
            WriteInt32(stream, _defaultSampleDuration, DefaultSampleDurationPresent);
            WriteInt32(stream, _defaultSampleSize, DefaultSampleSizePresent);
            WriteInt32(stream, _defaultSampleFlags, DefaultSampleFlagsPresent);
        }

        /// <summary>
        /// Counts 4 bytes for the track id plus each non-null optional field. For example, a base
        /// data offset and a default size give 4+8+4 = 16 bytes.
        /// </summary>
        private uint GetDataSize()
        {
            uint dataSize = sizeof (uint);
            if (_baseDataOffset != null)
                dataSize += sizeof (ulong);
            if (_sampleDescriptionIndex != null)
                dataSize += sizeof (uint);
            if (_defaultSampleDuration != null)
                dataSize += sizeof (uint);
            if (_defaultSampleSize != null)
                dataSize += sizeof (uint);
            if (_defaultSampleFlags != null)
                dataSize += sizeof (uint);
            return dataSize;
        }

        public uint TrackId
        {
            get { return _trackId; }
            // The track id has no flag bit, so no SetResetFlag call is needed here.
            set { _trackId = value; }
        }

        public ulong? BaseDataOffset
        {
            get { return _baseDataOffset; }
            set
            {
                _baseDataOffset = value;
                // Assigning null clears the bit, so the field drops out of WriteData and
                // GetDataSize together.
                SetResetFlag(value, BaseDataOffsetPresentFlag);
            }
        }

        public uint? SampleDescriptionIndex
        {
            get { return _sampleDescriptionIndex; }
            set
            {
                _sampleDescriptionIndex = value;
                SetResetFlag(value, SampleDescriptionIndexPresent);
            }
        }

        public uint? DefaultSampleDuration
        {
            get { return _defaultSampleDuration; }
            set
            {
                _defaultSampleDuration = value;
                SetResetFlag(value, DefaultSampleDurationPresent);
            }
        }

        public uint? DefaultSampleSize
        {
            get { return _defaultSampleSize; }
            set
            {
                _defaultSampleSize = value;
                SetResetFlag(value, DefaultSampleSizePresent);
            }
        }

        public uint? DefaultSampleFlags
        {
            get { return _defaultSampleFlags; }
            set
            {
                _defaultSampleFlags = value;
                SetResetFlag(value, DefaultSampleFlagsPresent);
            }
        }

        public bool DurationIsEmpty
        {
            get { return _durationIsEmpty; }
            set
            {
                _durationIsEmpty = value;
                // These flags are passed to SetResetFlag as booleans rather than nullable values,
                // and they change no byte count.
                SetResetFlag(value, DurationIsEmptyFlag);
            }
        }

        public bool DefaultBaseIsMoof
        {
            get { return _defaultBaseIsMoof; }
            set
            {
                _defaultBaseIsMoof = value;
                SetResetFlag(value, DefaultBaseIsMoofFlag);
            }
        }
    }
}
