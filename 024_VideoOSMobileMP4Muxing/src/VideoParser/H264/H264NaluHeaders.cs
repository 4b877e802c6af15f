namespace VideoOS.Mobile.MP4Muxing.VideoParser.H264
{
    /// <summary>
    /// H264 Sync frame header for SPS and PPS
    /// Ref. ISO/IEC 14496-15 (Parameter sets)
    /// </summary>
    public class H264NaluHeaders
    {
        public H264SpsRbsp Sps { get; set; }
        public H264PpsRbsp Pps { get; set; }

        /// <summary>
        /// Initializes a new instance of the NaluHeaders class.
        /// </summary>
        /// <param name="sps"></param>
        /// <param name="pps"></param>
        public H264NaluHeaders(byte[] sps, byte[] pps)
        {
            // Only the SPS is parsed; the PPS keeps its raw bytes.
            Sps = H264SpsParser.Parse(sps);
            Pps = new H264PpsRbsp() { Data = pps};
        }
    }
}
