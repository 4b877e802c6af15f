/*
 * Bit flags passed to the transcode builders' audio, filter and mapping steps; DisableAudio is the
 * only bit defined.
 */
using System;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders
{
    [Flags]
    internal enum TranscodeFlags
    {
        None,
        DisableAudio = 0x0001,
    }
}
