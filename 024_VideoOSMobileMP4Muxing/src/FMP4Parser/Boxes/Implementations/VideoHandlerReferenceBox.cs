namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Video handler reference box
    /// </summary>
    public class VideoHandlerReferenceBox : HandlerReferenceBox
    {
        /// <summary>
        /// Box name constant
        /// </summary>
        public const string Name = "VideoHandler";

        /// <summary>
        /// Create video handler box (preinitialized header fields)
        /// </summary>
        public VideoHandlerReferenceBox()
        {
            HandlerType = HandlerTypes.VideoTrack;
            // Name here is the constant on this class, so base is needed to set the field on the
            // parent.
            base.Name = Name;
        }
    }
}
