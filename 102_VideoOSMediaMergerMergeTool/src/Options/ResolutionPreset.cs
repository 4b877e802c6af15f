/*
 * Named sizes that Resolution.SetResolution turns into a width and height.
 */
namespace VideoOS.MediaMerger.MergeTool.Options
{
   
    public enum ResolutionPreset
    {
        VGA,
        FullHD,
        HD,
        UHD4k
    }
}
