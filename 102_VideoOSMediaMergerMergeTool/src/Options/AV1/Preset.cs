/*
 * Fourteen numbered AV1 encoder presets, Preset0 through Preset13; OptionsAV1 defaults to Preset6.
 */
namespace VideoOS.MediaMerger.MergeTool.Options.AV1
{
    public enum Preset
    {
        Preset0,
        Preset1,
        Preset2,
        Preset3,
        Preset4,
        Preset5,
        Preset6,
        Preset7,
        Preset8,
        Preset9,
        Preset10,
        Preset11,
        Preset12,
        Preset13,
    }
}
