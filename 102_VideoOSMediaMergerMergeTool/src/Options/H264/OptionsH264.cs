/*
 * H.264 options that default to the Main profile, the Medium preset and CRF23; Main is set
 * explicitly because High is the enum's first member.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.H264
{
    internal class OptionsH264 : Options, IOptionsH264
    {
        public override Codec Codec => Codec.H264;
        public EncodeLibrary EncodeLibrary { get; set; }
        public Profile Profile { get; set; } = Profile.Main;
        public Preset Preset { get; set; } = Preset.Medium;
        public ConstantRateFactor ConstantRateFactor { get; set; } = ConstantRateFactor.CRF23;
    }
}
