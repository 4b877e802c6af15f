/*
 * Bit flags for probe commands; CountPackages is the only bit defined.
 */
using System;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders
{
    [Flags]
    internal enum ProbeFlags
    {
        None,
        CountPackages = 0x0001,
    }
}
