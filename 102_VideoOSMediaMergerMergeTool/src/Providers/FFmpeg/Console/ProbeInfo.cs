/*
 * Holds the stream indexes, frame count, size, aspect ratios and audio presence that ProbeMedia
 * parses from ffprobe output for one source file.
 */
using System;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console
{
    internal class ProbeInfo
    {
        internal int VideoStreamIndex { get; set; }
        internal int AudioStreamIndex { get; set; }
        internal long FrameCount { get; set; }
        internal int Width { get; set; }
        internal int Height { get; set; }
        internal bool HasAudio { get; set; }
        internal double SampleAspectRatio { get; set; }
        internal double DisplayAspectRatio { get; set; }
    }
}
