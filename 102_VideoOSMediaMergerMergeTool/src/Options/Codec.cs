/*
 * Output video codecs; Factory builds an options object for each one.
 */
namespace VideoOS.MediaMerger.MergeTool.Options
{
    public enum Codec
    {
        H264,
        AV1
    }
}
