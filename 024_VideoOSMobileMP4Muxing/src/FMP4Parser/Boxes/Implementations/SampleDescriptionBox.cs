namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// Uses the entry-count parent base for the 'stsd' type and adds no fields.
    /// </summary>
    public class SampleDescriptionBox : GenericEntryCountParentBox
    {
        public SampleDescriptionBox() : base("stsd")
        {
        }
    }
}
