/*
 * Creates the options object for a codec, and codec-specific settings are reached by casting the
 * result to IOptionsH264 or IOptionsAV1.
 */
using VideoOS.MediaMerger.MergeTool.Options.AV1;
using VideoOS.MediaMerger.MergeTool.Options.H264;

namespace VideoOS.MediaMerger.MergeTool.Options
{
    public static class Factory
    {
        public static IOptions CreateOptions(Codec codec)
        {
            switch (codec)
            {
                case Codec.H264:
                    return new OptionsH264();
                case Codec.AV1:
                    return new OptionsAV1();
                // Any Codec value not listed here, such as a cast integer, yields H.264 options.
                default:
                    return new OptionsH264();
            }
        }
    }
}
