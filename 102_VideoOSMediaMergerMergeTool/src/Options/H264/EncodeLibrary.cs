/*
 * Chooses which H.264 encoder library to use: libopenh264, libx264 or Default.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.H264
{
    public enum EncodeLibrary
    {
        Default,
        LibOpenh264,
        Libx264
    }
}
