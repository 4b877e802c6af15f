namespace VideoOS.Mobile.Portable.MetaChannel
{
    /// <summary>
    /// A window into a byte array: the payload is data[begin .. begin + lenWritten).
    /// </summary>
    public class ByteBuffer
    {
        public byte[] data;
        public int begin;
        public int lenWritten;
    }
}
