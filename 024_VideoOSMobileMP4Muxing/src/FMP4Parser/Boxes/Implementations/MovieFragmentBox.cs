/*
 * A container box typed "moof", with all behavior inherited from GenericParentBox.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class MovieFragmentBox : GenericParentBox
    {
        public MovieFragmentBox() : base("moof")
        {
        }
    }
}
