/*
 * Named speed presets, which BuildPreset lowercases into the ffmpeg -preset argument.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.H264
{
    public enum Preset
    {
        Ultrafast,
        Superfast,
        Veryfast,
        Faster,
        Fast,
        Medium,
        Slow,
        Slower,
        Veryslow
    }
}
