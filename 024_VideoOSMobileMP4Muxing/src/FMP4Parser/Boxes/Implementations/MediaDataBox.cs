namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Media data box
    /// </summary>
    public class MediaDataBox : GenericMultiDataBox
    {
        /// <summary>
        /// Create box - "mdat"
        /// </summary>
        public MediaDataBox() : base("mdat")
        {

        }
    }
}
