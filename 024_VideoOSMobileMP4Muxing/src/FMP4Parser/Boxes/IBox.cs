/*
 * Declares what every box exposes: its size and its type string, such as the codes listed in
 * BoxTypes.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    public interface IBox
    {
        uint Size { get; }
        string BoxType { get; }
    }
}
