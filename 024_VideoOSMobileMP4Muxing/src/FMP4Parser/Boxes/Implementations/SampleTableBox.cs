namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class SampleTableBox : GenericParentBox
    {
        public SampleTableBox() : base("stbl")
        {
        }
    }
}
