/*
 * AV1 profiles; Main is the first member, so it is the default value.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.AV1
{
    public enum Profile
    {
        Main,
        High,
        Professional
    }
}
