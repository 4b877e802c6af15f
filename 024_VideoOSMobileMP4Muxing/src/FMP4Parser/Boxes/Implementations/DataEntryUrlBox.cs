using System;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Data entry url box - simple class which constains readed bytes for url, useless for our purposes
    /// </summary>
    public class DataEntryUrlBox : FullBox
    {
        /// <summary>
        /// Flags for data-url box
        /// Self Contained simple url
        /// </summary>
        public const uint SelfContainedFlag = 0x000001;

        /// <summary>
        /// Url string
        /// </summary>
        public string Location;

        /// <summary>
        /// Data size
        /// </summary>
        public override uint DataSize => GetDataSize();

        /// <summary>
        /// Create url box
        /// </summary>
        public DataEntryUrlBox()
        {
            BoxType = "url ";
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
            // When the self-contained flag is set, the box carries no location string and the data
            // is empty.
            if (!IsSetFlag(SelfContainedFlag))
            {
                GenericDataBox.ParseUtf8String(buffer, startIndex, restInBoxSize, ref readBytes, ref Location);
            }
            return readBytes;
        }

        /// <summary>
        /// Write data to stream
        /// </summary>
        /// <param name="stream"></param>
        protected override void WriteData(Stream stream)
        {
            if (!IsSetFlag(SelfContainedFlag))
            {
                stream.WriteStringAsUtf8(Location);
            }
        }

        private uint GetDataSize()
        {
            if (IsSetFlag(SelfContainedFlag))
            {
                return 0;
            }
            // The location string plus its zero terminator.
            return GetUtf8StringLength(Location);
        }

        /// <summary>
        /// Fake property to support self-contained flag
        /// </summary>
        public bool SelfContained
        {
            get => IsSetFlag(SelfContainedFlag);
            set
            {
                if (value) SetFlag(SelfContainedFlag);
                else ResetFlag(SelfContainedFlag);
            }
        }
    }
}
