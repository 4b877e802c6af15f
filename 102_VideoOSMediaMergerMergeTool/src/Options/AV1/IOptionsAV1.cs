/*
 * AV1-specific encoder settings on top of the shared options; OptionsAV1 implements them.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.AV1
{
    public interface IOptionsAV1 : IOptions
    {
        Profile Profile { get; set; }
        Preset Preset { get; set; }
        ConstantRateFactor ConstantRateFactor { get; set; }
        EncodeLibrary EncodeLibrary { get; set; }
    }
}
