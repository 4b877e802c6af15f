using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{
    /// <summary>
    /// Base for all sample entries. Its data is 6 reserved bytes and a 16-bit data reference index,
    /// 8 bytes in total, and derived entries append their own fields after it.
    /// </summary>
    public class SampleEntry : Box
    {
        private readonly byte[] _reserved =
        {
            0, 0, 0, 0, 0, 0
        };

        /// <summary>
        /// The dataReferenceIndex is an index to a table of DataReferenceBoxes (‘dref’) that is contained in the DataInformationBox (‘dinf’). One of the entries will be a self-reference.
        /// The data reference index in the sample description ties together the referenced data table with the sample table by documenting which entry in that table is needed to access the samples that use this sample description.
        /// There is at least one DataReferenceBox. This is normally of the long version that allows specification of any URL, or URN, or local alias; there may be multiple references, though this is seldom used.
        /// You cannot have a box called just dref; dref denotes a class, from which all other specific boxes are derived (the dref box is an abstract box).
        /// In each specific type of dref box, there is typically a flag to mark where the actual media data is in the same file as the metadata (must always manage this correctly), or somewhere else (in other files – perhaps at an HTTP address).
        /// In ISO/IEC 14496-15:2010(E) - 5.2.4 it is mandatory to set this to one!
        /// </summary>
        public ushort DataReferenceIndex;

        public SampleEntry(string boxType)
        {
            BoxType = boxType;
        }

        #region Parse

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            // The reserved bytes are read into the array, so whatever the input held is written
            // back unchanged.
            ParseByteArray(buffer, startIndex, restInBoxSize, ref readBytes, _reserved);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref DataReferenceIndex);
            return readBytes;
        }

        #endregion

        #region Write

        protected override void WriteData(Stream stream)
        {
            stream.Write(_reserved);
            stream.WriteUInt16(DataReferenceIndex);
        }

        #endregion

        #region DataSize

        /// <summary>
        /// 6 reserved bytes plus the 2-byte index.
        /// </summary>
        public override uint DataSize => 8;

        #endregion

        public override bool CanHaveData => true;
    }
}
