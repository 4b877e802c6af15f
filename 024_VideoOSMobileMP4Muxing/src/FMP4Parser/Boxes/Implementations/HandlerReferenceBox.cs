using System;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Handler reference box
    /// </summary>
    public class HandlerReferenceBox : FullBox
    {
        // Handler reference pre-defined types

        /// <summary>
        /// Handler type video
        /// </summary>
        public static readonly uint vide = BoxHelper.ToUInt32("vide");
        /// <summary>
        /// Handler type audio
        /// </summary>
        public static readonly uint soun = BoxHelper.ToUInt32("soun");
        /// <summary>
        /// Handler type hint
        /// </summary>
        public static readonly uint hint = BoxHelper.ToUInt32("hint");
        /// <summary>
        /// Handler type metadata
        /// </summary>
        public static readonly uint meta = BoxHelper.ToUInt32("meta");
        /// <summary>
        /// Handler type auxilliary
        /// </summary>
        public static readonly uint auxv = BoxHelper.ToUInt32("auxv");
        /// <summary>
        /// Handler type resources (META-DATA)
        /// </summary>
        public static readonly uint Null = BoxHelper.ToUInt32("null");

        /// <summary>
        /// The enum order must match HandlerTypesUints, because each enum value is used as an index
        /// into that array.
        /// </summary>
        public enum HandlerTypes
        {
            VideoTrack,
            AudioTrack,
            HintTrack,
            MetadataTrack,
            AuxiliaryVideoTrack,
            ResourcesTrack,
        }

        /// <summary>
        /// Handler types list
        /// </summary>
        private static readonly uint[] HandlerTypesUints =
        {
            vide, soun, hint, meta, auxv, Null
        };

        /// <summary>
        /// Predefined value
        /// </summary>
        private uint _predefined;

        /// <summary>
        /// Handler type value
        /// </summary>
        public uint HandlerTypeValue;

        /// <summary>
        /// Reserved unsigned 32bit values
        /// </summary>
        private readonly uint[] _reserved = new uint[3];

        /// <summary>
        /// Box name
        /// </summary>
        public string Name;

        /// <summary>
        /// Data size
        /// </summary>
        public override uint DataSize => GetDataSize();

        /// <summary>
        /// Create handler reference box
        /// </summary>
        public HandlerReferenceBox()
        {
            BoxType = "hdlr";
        }

        /// <summary>
        /// Parse box data
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <returns></returns>
        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _predefined);
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref HandlerTypeValue);
            for (int i=0; i<_reserved.Length; i++)
            {
                GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _reserved[i]);
            }
            // The name runs to the end of the box or to a zero byte.
            GenericDataBox.ParseUtf8String(buffer, startIndex, restInBoxSize, ref readBytes, ref Name);
            return readBytes;
        }

        /// <summary>
        /// Write box data
        /// </summary>
        /// <param name="stream"></param>
        protected override void WriteData(Stream stream)
        {
            stream.WriteUInt32(_predefined);
            stream.WriteUInt32(HandlerTypeValue);
            foreach (var reserve in _reserved)
            {
                stream.WriteUInt32(reserve);
            }
            stream.WriteStringAsUtf8(Name);
        }

        private uint GetDataSize()
        {
            // Predefined and handler type (8) plus three reserved (12) plus the name and its
            // terminator. "VideoHandler" gives 8 + 12 + 13 = 33.
            return (uint) (8 + 4 * _reserved.Length + GetUtf8StringLength(Name));
        }

        /// <summary>
        /// Handler type property
        /// </summary>
        public HandlerTypes HandlerType
        {
            get
            {
                var index = Array.IndexOf(HandlerTypesUints, HandlerTypeValue);
                // Any handler code that is not listed reads as ResourcesTrack.
                if (index < 0) return HandlerTypes.ResourcesTrack;
                return (HandlerTypes) index;
            }
            set => HandlerTypeValue = HandlerTypesUints[(int) value];
        }
    }
}
