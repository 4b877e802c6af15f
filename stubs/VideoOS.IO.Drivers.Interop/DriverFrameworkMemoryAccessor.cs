// Stands in for the driver framework's native interop assembly (VideoOS.IO.Drivers.Interop): the managed copy of
// a media data block that the driver process wrote into a shared memory mapping.
using System.Runtime.InteropServices;
using VideoOS.Platform.Primitives;

namespace VideoOS.IO.Drivers.Interop
{
    public static class DriverFrameworkMemoryAccessor
    {
        /// <summary>Copies <paramref name="length"/> bytes (media block header followed by the data) into a buffer.</summary>
        public static unsafe ReadOnlySharedBuffer GetMediaDataBlock(byte* data, int length)
        {
            var bytes = new byte[length];
            Marshal.Copy((System.IntPtr)data, bytes, 0, length);
            return new ReadOnlySharedBuffer(bytes);
        }
    }
}
