namespace VideoOS.Mobile.MP4Muxing.VideoParser.H265
{
    /// <summary>
    /// Parsed H.265 sync frame navigation header for video, VPS, SPS and PPS 
    /// Ref. ISO/IEC 14496-10 (Parameter sets)
    /// </summary>
    public class H265NaluHeaders
    {
        public H265Vps Vps { get; set; }
        public H265Sps Sps { get; set; }
        public H265Pps Pps { get; set; }

        /// <summary>
        /// Initializes a new instance of the NaluHeader class.
        /// </summary>
        /// <param name="vps"></param>
        /// <param name="sps"></param>
        /// <param name="pps"></param>
        public H265NaluHeaders(byte[] vps, byte[] sps, byte[] pps)
        {
            // The SPS is parsed into fields; the VPS and PPS are only wrapped as raw bytes.
            Vps = H265Vps.FromData(vps);
            Sps = H265Sps.FromData(sps);
            Pps = H265Pps.FromData(pps);
        }
    }
}
