/*
 * Base settings shared by every codec's options. Subclasses supply Codec and their own fields,
 * while these defaults apply: 30 fps, MKV, automatic hardware acceleration and all boolean flags
 * false.
 */
namespace VideoOS.MediaMerger.MergeTool.Options
{
    internal abstract class Options : IOptions
    {
        public abstract Codec Codec { get; }
        /// <summary>
        /// Each instance gets its own Resolution, starting at 1920x1080, so changing it leaves
        /// other options objects unaffected.
        /// </summary>
        public Resolution Resolution { get; set; } = new Resolution();
        public int FramesPerSecond { get; set; } = 30;
        public bool PreventUpscale { get; set; }
        public bool UsePadding { get; set; }
        public bool DisableAudio { get; set; }
        public MediaFormat MediaFormat { get; set; } = MediaFormat.MKV;
        public HardwareAcceleration HardwareAcceleration { get; set; } = HardwareAcceleration.Auto;
        public bool DeleteSourceFilesOnCleanup { get; set; }
        public bool DeleteTempFolderOnCleanup { get; set; }
    }
}
