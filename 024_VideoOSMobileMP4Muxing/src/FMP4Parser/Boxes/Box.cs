/*
 * Base class for parsing and writing ISO BMFF boxes as a tree. InitFromBuffer reads the box header
 * and lets the subclass read its own data. It then repeatedly peeks at the next child's size and
 * type, asks the box factory for a matching object, and lets that object parse itself.
 * WriteToStream walks the tree in the same order. Subclasses turn data and children on through
 * CanHaveData and CanHaveChildren and override the parse and write hooks. Size is never stored: it
 * is summed from header, data and children on each call, so what is written reflects the current
 * tree.
 */
using System.Collections.Generic;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Base of every ISO BMFF box: an 8-byte header (size, type), then the box's own data, then its child boxes.
    /// </summary>
    public abstract class Box : IBoxParse
    {
        private readonly List<IBoxParse> _children = new List<IBoxParse>();

        /// <summary>
        /// Four-character type code.
        /// </summary>
        public string BoxType { get; protected set; } = BoxTypes.Unknown;

        /// <summary>
        /// Bytes taken by the header: 8 for a plain box, 12 for a full box, 0 for the root.
        /// </summary>
        public uint HeaderSize { get; protected set; } = 8;

        /// <summary>
        /// Both switches default to off; a subclass turns on the parts it has, and Size,
        /// InitFromBuffer and WriteToStream skip the rest.
        /// </summary>
        public virtual bool CanHaveChildren => false;

        public virtual bool CanHaveData => false;

        /// <summary>
        /// Bytes of the box's own data, between header and children.
        /// </summary>
        public virtual uint DataSize => 0;

        /// <summary>
        /// Set by AddChild; a box never added to another keeps null.
        /// </summary>
        public IBoxParse Parent { get; set; }

        public IList<IBoxParse> Children => _children;

        /// <summary>
        /// Whole box size: header, data and children.
        /// </summary>
        public uint Size
        {
            get
            {
                // Example: a header of 8, data of 20 and two children of 16 bytes give 8 + 20 + 32
                // = 60. DataSize counts only when CanHaveData is true.
                var size = HeaderSize;
                if (CanHaveData)
                    size += DataSize;
                foreach (var child in _children)
                    size += child.Size;
                return size;
            }
        }

        public virtual void AddChild(IBoxParse child)
        {
            // Parent is set before the child is stored, so every child in the list knows its
            // container.
            child.Parent = this;
            _children.Add(child);
        }

        /// <summary>
        /// Parses this box from buffer[startIndex..]; child boxes are created by boxFactory. Returns the bytes taken.
        /// </summary>
        public uint InitFromBuffer(byte[] buffer, uint startIndex, uint maxSize, IBoxFactory boxFactory)
        {
            uint size = 0;
            var type = BoxType;
            // size receives the box's declared total size, and readBytes counts the header bytes
            // consumed. type starts as the current BoxType for overrides that keep it.
            var readBytes = ParseHeader(buffer, startIndex, maxSize, ref size, ref type);
            BoxType = type;
            if (CanHaveData)
                readBytes += ParseData(buffer, startIndex + readBytes, size - readBytes);
            if (CanHaveChildren)
            {
                // Eight bytes are the least a child header needs, so a shorter tail is left
                // unread.
                while (size - readBytes >= 8)
                {
                    uint childSize = 0;
                    string childType = null;
                    // This only peeks: the return value is discarded, and the child re-reads its
                    // own header from the same offset.
                    BoxHelper.ParseSizeAndType(buffer, startIndex + readBytes, size - readBytes, ref childSize, ref childType);
                    var child = boxFactory.CreateBox(childType);
                    // The child returns its declared size, which moves readBytes to the start of
                    // the next sibling.
                    readBytes += child.InitFromBuffer(buffer, startIndex + readBytes, size - readBytes, boxFactory);
                    AddChild(child);
                }
            }
            // Returns the declared size, not readBytes, so an unread tail counts as consumed. For
            // example, size 100, header 8, data 20 and children of 40 and 30 leave 2 bytes; the
            // loop stops and 100 is returned.
            return size;
        }

        public void WriteToStream(Stream stream)
        {
            // Header, then data, then children: the same order InitFromBuffer reads them.
            WriteHeader(stream);
            if (CanHaveData)
                WriteData(stream);
            foreach (var child in _children)
                child.WriteToStream(stream);
        }

        protected virtual uint ParseHeader(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint size, ref string type)
        {
            return BoxHelper.ParseSizeAndType(buffer, startIndex, restInBoxSize, ref size, ref type);
        }

        protected virtual uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            return 0;
        }

        protected virtual void WriteHeader(Stream stream)
        {
            // The size written is recomputed from the current tree, so it stays correct after
            // children are added.
            stream.WriteUInt32(Size);
            stream.Write(BoxHelper.BoxTypeToBuffer(BoxType));
        }

        protected virtual void WriteData(Stream stream)
        {
        }

        /// <summary>
        /// Field readers for subclasses' ParseData, forwarding the same buffer, bound and readBytes
        /// cursor to GenericDataBox.
        /// </summary>
        protected static void ParseUInt8(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref byte parameter)
        {
            GenericDataBox.ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref parameter);
        }

        protected static void ParseUInt16(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref ushort parameter)
        {
            GenericDataBox.ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref parameter);
        }

        protected static void ParseUInt32(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ref uint parameter)
        {
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref parameter);
        }

        protected static void ParseByteArray(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, byte[] parameter)
        {
            GenericDataBox.ParseByteArray(buffer, startIndex, restInBoxSize, ref readBytes, parameter);
        }
    }
}
