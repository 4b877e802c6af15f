namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Data information box
    /// </summary>
    public class DataInformationBox : GenericParentBox
    {
        /// <summary>
        /// Create box
        /// </summary>
        public DataInformationBox() : base("dinf")
        {
            
        }
    }
}
