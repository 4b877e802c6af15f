namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Media box
    /// </summary>
    public class MediaBox : GenericParentBox
    {
        /// <summary>
        /// Create box
        /// </summary>
        public MediaBox() : base("mdia")
        {
        }
    }
}
