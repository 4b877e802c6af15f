/*
 * A container box typed "trak", with all behavior inherited from GenericParentBox.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class TrackBox : GenericParentBox
    {
        public TrackBox() : base("trak")
        {
        }
    }
}
