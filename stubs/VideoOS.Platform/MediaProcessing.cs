// Stands in for the host SDK (VideoOS.Platform, .MediaProcessing): the generic metadata stream packet a driver
// delivers to the recorder, and the "no data" error of a stream (part 099). Written from the callers.
using System;
using VideoOS.Platform.Primitives;

namespace VideoOS.Platform
{
    public class NoDataException : Exception
    {
        public NoDataException(string message) : base(message) { }
    }
}

namespace VideoOS.Platform.MediaProcessing
{
    public enum GenericMetaDataStreamPacketTypes : ushort
    {
        Xml = 1,
        JsonOnvif = 2
    }

    public static class GenericMetaDataHelpers
    {
        public const int HeaderSize = 16;

        /// <summary>
        /// A metadata packet: type (uint16), sequence number (uint16), UTC time in ticks (int64) and payload
        /// length (int32), little-endian, followed by the payload.
        /// </summary>
        public static ReadOnlySharedBuffer CreateMetaDataStreamPacket(DateTime timestampUtc, ushort sequenceNumber, GenericMetaDataStreamPacketTypes type, ReadOnlySharedBuffer payload)
        {
            var data = payload?.ToArray() ?? new byte[0];
            var packet = new byte[HeaderSize + data.Length];
            BitConverter.GetBytes((ushort)type).CopyTo(packet, 0);
            BitConverter.GetBytes(sequenceNumber).CopyTo(packet, 2);
            BitConverter.GetBytes(timestampUtc.ToUniversalTime().Ticks).CopyTo(packet, 4);
            BitConverter.GetBytes(data.Length).CopyTo(packet, 12);
            data.CopyTo(packet, HeaderSize);
            return new ReadOnlySharedBuffer(packet);
        }
    }
}
