using System.Collections.Generic;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// File type box
    /// </summary>
    public class FileTypeBox : Box
    {
        /// <summary>
        /// mp41
        /// </summary>
        public static readonly uint mp41 = BoxHelper.ToUInt32("mp41");
        /// <summary>
        /// mp42
        /// </summary>
        public static readonly uint mp42 = BoxHelper.ToUInt32("mp42");
        /// <summary>
        /// isom
        /// </summary>
        public static readonly uint isom = BoxHelper.ToUInt32("isom");
        /// <summary>
        /// iso6
        /// </summary>
        public static readonly uint iso6 = BoxHelper.ToUInt32("iso6");

        /// <summary>
        /// Major brand value (choose version)
        /// </summary>
        public uint MajorBrand;

        /// <summary>
        /// Minor version number
        /// </summary>
        public uint MinorVersion;

        /// <summary>
        /// This box can have data
        /// </summary>
        public override bool CanHaveData => true;

        /// <summary>
        /// Data size
        /// </summary>
        public override uint DataSize => GetDataSize();

        /// <summary>
        /// Compatible brands - array of uints
        /// </summary>
        private readonly List<uint> _compatibleBrands = new List<uint>();

        /// <summary>
        /// Create file type box
        /// </summary>
        public FileTypeBox()
        {
            BoxType = "ftyp";
        }

        /// <summary>
        /// Parse data
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <returns></returns>
        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref MajorBrand);
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref MinorVersion);
            // The compatible brands are 4-byte codes that fill the rest of the box. If the
            // leftover is not a multiple of 4, the last read throws.
            while (readBytes < restInBoxSize)
            {
                uint compatibleBrand = 0;
                GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref compatibleBrand);
                _compatibleBrands.Add(compatibleBrand);
            }
            return readBytes;
        }

        /// <summary>
        /// Write data
        /// </summary>
        /// <param name="stream"></param>
        protected override void WriteData(Stream stream)
        {
            stream.WriteUInt32(MajorBrand);
            stream.WriteUInt32(MinorVersion);
            foreach (var brand in _compatibleBrands)
            {
                stream.WriteUInt32(brand);
            }
        }

        private uint GetDataSize()
        {
            // Major brand and minor version make 8 bytes. Two compatible brands give 8 + 4 × 2 =
            // 16.
            return (uint)(8 + 4 * _compatibleBrands.Count);
        }

        /// <summary>
        /// Accessor to compatible brands array
        /// </summary>
        public IList<uint> CompatibleBrands => _compatibleBrands;
    }
}
