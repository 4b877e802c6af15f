/*
 * Chooses which AV1 encoder library to use, or Default.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.AV1
{
    public enum EncodeLibrary
    {
        Default,
        LibaomAV1,
        LibsvtAV1
    }
}
