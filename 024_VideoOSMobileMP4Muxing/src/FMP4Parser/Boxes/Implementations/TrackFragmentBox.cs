/*
 * A container box typed "traf", with all behavior inherited from GenericParentBox.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class TrackFragmentBox : GenericParentBox
    {
        public TrackFragmentBox() : base("traf")
        {
        }
    }
}
