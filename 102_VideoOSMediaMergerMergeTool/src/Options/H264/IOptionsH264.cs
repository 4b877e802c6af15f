/*
 * H.264-specific encoder settings on top of the shared options; OptionsH264 implements them.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.H264
{
    public interface IOptionsH264 : IOptions
    {
        Profile Profile { get; set; }
        Preset Preset { get; set; }
        ConstantRateFactor ConstantRateFactor { get; set; }
        EncodeLibrary EncodeLibrary { get; set; }
    }
}
