/*
 * Holds one NAL unit array of an hvcC record. The layout is a header byte that packs the
 * completeness flag (bit 7) and the NAL unit type (low six bits), a 16-bit unit count, and then
 * each unit as a 16-bit length plus its bytes. ParseData adds units to the list and returns the
 * bytes it used so that the caller can advance. WriteData emits the same layout, and GetDataSize
 * must agree with it. FromData builds a complete array holding a single unit.
 */
using System.Collections.Generic;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{


    public class NalUnitArray
    {
        public enum ArrayCompleteness
        {
            SomeCouldBeInStream = 0,
            AllOfTypeAreHere = 1
        }

        private byte _completenessAndUnitType;

        public ArrayCompleteness ArrayCompletenessValue
        {
            get => (ArrayCompleteness)((_completenessAndUnitType >> 7) & 0x01);
            set => _completenessAndUnitType = (byte)((_completenessAndUnitType & 0x7F) | ((byte)value << 7));
        }

        public byte NalUnitType
        {
            get => (byte)(_completenessAndUnitType & 0x3F);
            // Masking with 0xC0 keeps both the completeness bit and reserved bit 6, and only the
            // low six bits change.
            set => _completenessAndUnitType = (byte)((_completenessAndUnitType & 0xC0) | (value & 0x3F));
        }

        private readonly List<byte[]> _nalUnitEntries = new List<byte[]>();

        public ushort NumberOfNalus => (ushort)_nalUnitEntries.Count;

        public IList<byte[]> NalUnitEntries => _nalUnitEntries;

        public uint GetDataSize()
        {
            // One 24-byte unit gives 3 + 2 + 24 = 29 bytes.
            uint dSize = 3; // header
            foreach (var entry in NalUnitEntries)
            {
                dSize += 2; // nalu size field
                dSize += (uint)entry.Length;
            }

            return dSize;
        }

        public uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;

            GenericDataBox.ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref _completenessAndUnitType);

            ushort numberOfNalus = 0;
            GenericDataBox.ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref numberOfNalus);

            ushort naluSize = 0;
            for (int i = 0; i < numberOfNalus; i++)
            {
                GenericDataBox.ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref naluSize);
                // A length of 0 adds an empty entry, and no payload bytes are read for it.
                var entry = new byte[naluSize];
                GenericDataBox.ParseByteArray(buffer, startIndex, restInBoxSize, ref readBytes, entry);
                // Entries are added after any that are already present, so a new instance is
                // parsed each time.
                _nalUnitEntries.Add(entry);
            }

            return readBytes;
        }

        public void WriteData(Stream stream)
        {
            stream.WriteByte(_completenessAndUnitType);
            stream.WriteUInt16(NumberOfNalus);
            foreach (var entry in _nalUnitEntries)
            {
                // Each length is the entry size cast to 16 bits, to match the 2 bytes that
                // GetDataSize counts per unit.
                stream.WriteUInt16((ushort)entry.Length);
                stream.Write(entry);
            }
        }

        public static NalUnitArray FromData(byte naluType, byte[] naluData)
        {
            // Marks the array as complete for its type, with exactly one entry holding naluData.
            return new NalUnitArray
            {
                NalUnitType = naluType,
                ArrayCompletenessValue = ArrayCompleteness.AllOfTypeAreHere,
                NalUnitEntries =
                {
                    naluData
                }
            };
        }
    }
}
