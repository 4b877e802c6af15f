/*
 * Encoding and cleanup settings that do not depend on the codec, passed to merge providers and
 * command builders. Codec is read-only because each implementation fixes it.
 */
namespace VideoOS.MediaMerger.MergeTool.Options
{
    public interface IOptions
    {
        Resolution Resolution { get; set; }
        Codec Codec { get; }
        int FramesPerSecond { get; set; }
        bool PreventUpscale { get; set; }
        bool UsePadding { get; set; }
        bool DisableAudio { get; set; }
        MediaFormat MediaFormat { get; set; }

        HardwareAcceleration HardwareAcceleration { get; set; }
        bool DeleteSourceFilesOnCleanup { get; set; }
        bool DeleteTempFolderOnCleanup { get; set; }
    }
}
