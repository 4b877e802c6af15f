/*
 * A container box typed "moov", with all behavior inherited from GenericParentBox.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class MovieBox : GenericParentBox
    {
        public MovieBox() : base("moov")
        {
        }
    }
}
