/*
 * AV1 options that default to Preset6 and CRF50; Profile and EncodeLibrary keep their first enum
 * members, Main and Default.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.AV1
{
    internal class OptionsAV1 : Options, IOptionsAV1
    {
        public override Codec Codec => Codec.AV1;
        public Profile Profile { get; set; }
        public EncodeLibrary EncodeLibrary { get; set; }
        public Preset Preset { get; set; } = Preset.Preset6;
        public ConstantRateFactor ConstantRateFactor { get; set; } = ConstantRateFactor.CRF50;
    }
}
