/*
 * Points at data by a buffer, a start index into it and an entry count.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    public interface IGenericMultiDataBoxData
    {
        byte[] Buffer { get; }
        uint StartIndex { get; }
        uint DataCount { get; }
    }
}
