/*
 * H.264 profiles, lowercased into -profile:v; OptionsH264 defaults to Main, not to the first
 * member.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.H264
{
    public enum Profile
    {
        High,
        Main,
        Baseline
    }
}
