/*
 * A container box typed "minf", with all behavior inherited from GenericParentBox.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class MediaInformationBox : GenericParentBox
    {
        public MediaInformationBox() : base("minf")
        {
        }
    }
}
