/*
 * A container box typed "mvex", with all behavior inherited from GenericParentBox.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class MovieExtendsBox : GenericParentBox
    {
        public MovieExtendsBox() : base("mvex")
        {
        }
    }
}
