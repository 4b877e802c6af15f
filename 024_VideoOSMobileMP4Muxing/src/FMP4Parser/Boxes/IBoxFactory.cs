/*
 * Creates a parseable box from a box type string; it is passed into IBoxParse.InitFromBuffer.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    public interface IBoxFactory
    {
        IBoxParse CreateBox(string boxType);
    }
}
