using System;
using System.Text;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Basic string to box data convertor (only Ascii printable characters for a while)
    /// </summary>
    public static class BoxStringConvertor
    {
        /// <summary>
        /// Change box string to string, first byte is box string data length + bytes
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static string FixedArrayToString(this byte[] array)
        {
            // Byte 0 holds the length, and it is capped at the array size less one, so a length
            // byte larger than the array cannot read past the end.
            return Encoding.ASCII.GetString(array, 1, Math.Min(array.Length - 1, array[0]));
        }

        /// <summary>
        /// Change string to box string, first byte is box string data length + bytes
        /// </summary>
        /// <param name="text"></param>
        /// <param name="array"></param>
        public static void WriteToFixedArray(this string text, byte[] array)
        {
            // Clearing first zero-fills whatever is left after a shorter string.
            Array.Clear(array, 0, array.Length);
            var buffer = Encoding.ASCII.GetBytes(text);
            // Text longer than the array less one byte is cut short. The length must also fit in
            // one byte, so an array longer than 256 makes the stored length wrap.
            var bufferLength = Math.Min(buffer.Length, array.Length - 1);
            Array.Copy(buffer, 0, array, 1, bufferLength);
            array[0] = (byte)bufferLength;
        }
    }
}
