namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Data reference box
    /// </summary>
    public class DataReferenceBox : GenericEntryCountParentBox
    {
        /// <summary>
        /// Create box
        /// </summary>
        public DataReferenceBox() : base("dref")
        {
            
        }
    }
}
