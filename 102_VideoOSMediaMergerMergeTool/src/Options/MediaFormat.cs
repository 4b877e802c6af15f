/*
 * Output container formats; the shared options default to MKV.
 */
namespace VideoOS.MediaMerger.MergeTool.Options
{
    public enum MediaFormat
    {
        MKV,
        MP4,
        WEBM,
    }
}
