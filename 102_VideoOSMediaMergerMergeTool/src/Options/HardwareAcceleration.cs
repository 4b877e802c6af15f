/*
 * The hardware encoding choice; the shared options default to Auto.
 */
namespace VideoOS.MediaMerger.MergeTool.Options
{
    public enum HardwareAcceleration
    {
        None,
        Auto,
        Nvidia,
        Intel
    }
}
