namespace VideoOS.Mobile.MP4Muxing.VideoParser.H264
{
    /// <summary>
    /// Width and height are in pixels after cropping.
    /// </summary>
    public class H264SpsRbsp : H264NalUnit
    {
        public byte ProfileIdc;
        public byte LevelIdc;
        public byte Constrains;
        public ushort Width;
        public ushort Height;

        /// <summary>
        /// Create H264SpsRbsp from the given data
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static H264SpsRbsp FromData(byte[] data)
        {
            return H264SpsParser.Parse(data);
        }
    }
}
