using System;
using System.Text;

namespace VideoOS.Vps.VpsCommon
{
    /// <summary>
    /// The fixed header in front of every message: message type (int32), payload length (int64) and
    /// timestamp in milliseconds since 1970 UTC (uint64), all little-endian.
    /// </summary>
    public class MessageHeader
    {
        public const int HeaderSize = 20;

        public MessageHeader(MessageBase.MessageType messageType, long payloadLength, ulong timeStamp)
        {
            MessageType = messageType;
            PayloadLength = payloadLength;
            TimeStamp = timeStamp;
        }

        public MessageBase.MessageType MessageType { get; }

        public long PayloadLength { get; internal set; }

        public ulong TimeStamp { get; }

        public byte[] ToBytes()
        {
            var bytes = new byte[HeaderSize];
            BitConverter.GetBytes((int)MessageType).CopyTo(bytes, 0);
            BitConverter.GetBytes(PayloadLength).CopyTo(bytes, 4);
            BitConverter.GetBytes(TimeStamp).CopyTo(bytes, 12);
            return bytes;
        }

        /// <summary>Reads a header from the start of a buffer; ArgumentException when it is too short or of an unknown type.</summary>
        public static MessageHeader Parse(byte[] buffer)
        {
            if (buffer == null || buffer.Length < HeaderSize)
                throw new ArgumentException("A message starts with a " + HeaderSize + "-byte header", nameof(buffer));
            var type = (MessageBase.MessageType)BitConverter.ToInt32(buffer, 0);
            if (!Enum.IsDefined(typeof(MessageBase.MessageType), type))
                throw new ArgumentException("Unknown message type " + (int)type, nameof(buffer));
            return new MessageHeader(type, BitConverter.ToInt64(buffer, 4), BitConverter.ToUInt64(buffer, 12));
        }
    }

    public abstract class MessageBase
    {
        public enum MessageType
        {
            Configuration = 1,
            Media = 2,
            Metadata = 3
        }

        protected MessageBase(MessageHeader header, byte[] payload)
        {
            Header = header;
            SetPayload(payload ?? new byte[0]);
        }

        public MessageHeader Header { get; }

        public byte[] Payload { get; private set; }

        public void SetPayload(byte[] payload)
        {
            Payload = payload;
            Header.PayloadLength = payload.Length;
        }

        public byte[] MakeHeaderBytes() => Header.ToBytes();

        /// <summary>The whole message: header followed by the payload.</summary>
        public byte[] ToBytes()
        {
            var bytes = new byte[MessageHeader.HeaderSize + Payload.Length];
            MakeHeaderBytes().CopyTo(bytes, 0);
            Payload.CopyTo(bytes, MessageHeader.HeaderSize);
            return bytes;
        }

        protected static ulong Now() => (ulong)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }

    /// <summary>The service parameters the driver sends when it connects (text).</summary>
    public class MessageConfiguration : MessageBase
    {
        public MessageConfiguration(string configuration)
            : base(new MessageHeader(MessageType.Configuration, 0, Now()), Encoding.UTF8.GetBytes(configuration ?? string.Empty)) { }

        internal MessageConfiguration(MessageHeader header) : base(header, null) { }

        public string Configuration => Encoding.UTF8.GetString(Payload);
    }

    /// <summary>A block of media (a frame to process, or a processed frame).</summary>
    public class MessageMedia : MessageBase
    {
        public MessageMedia(byte[] media) : base(new MessageHeader(MessageType.Media, 0, Now()), media) { }

        internal MessageMedia(MessageHeader header) : base(header, null) { }
    }

    /// <summary>Metadata (ONVIF JSON) about a frame, stamped with the frame's time.</summary>
    public class MessageMetadata : MessageBase
    {
        public MessageMetadata(byte[] data, ulong timeStamp) : base(new MessageHeader(MessageType.Metadata, 0, timeStamp), data) { }

        internal MessageMetadata(MessageHeader header) : base(header, null) { }

        public byte[] Data => Payload;

        public ulong TimeStamp => Header.TimeStamp;
    }

    public static class MessageFactory
    {
        /// <summary>Creates the message a received header announces; the payload is set once it has been read.</summary>
        public static MessageBase CreateMessage(byte[] firstFrame)
        {
            var header = MessageHeader.Parse(firstFrame);
            var length = header.PayloadLength;
            MessageBase message;
            switch (header.MessageType)
            {
                case MessageBase.MessageType.Configuration: message = new MessageConfiguration(header); break;
                case MessageBase.MessageType.Media: message = new MessageMedia(header); break;
                default: message = new MessageMetadata(header); break;
            }
            header.PayloadLength = length;
            return message;
        }
    }
}
