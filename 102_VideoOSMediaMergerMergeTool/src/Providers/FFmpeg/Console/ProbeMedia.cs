/*
 * Builds ffprobe commands, runs them through a delegate from the caller, and parses the
 * comma-separated text output into a ProbeInfo or a frame count. GetProbeInfo probes the video
 * stream first, and the audio stream only if the video probe succeeded. Each probe checks the
 * caller's cancel delegate after its run and fails if a cancel is reported. Parsing uses the first
 * usable line, and a line with the wrong number of fields fails the whole probe.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console
{
    internal static class ProbeMedia
    {
        /// <summary>
        /// Positions of the fields in each video output line; they must stay in the same order as
        /// the parameter list in ProbeVideoStream.
        /// </summary>
        private enum VideoParameterIndex
        {
            Index,
            Width,
            Height,
            SampleAspectRatio,
            DisplayAspectRatio,
            FrameCount
        }

        private enum AudioParameterIndex
        {
            Index
        }

        #region Probing

        // Parse aspect ratio part, like 16:10, 4:3, etc.
        private static double ParseRatio(string ratio)
        {
            string[] aspectParts = ratio.Split(new char[] { ':' });
            int part1, part2;
            if ((aspectParts.Count() == 2) &&
                int.TryParse(aspectParts[0], out part1) &&
                int.TryParse(aspectParts[1], out part2) &&
                (part1 > 0) &&
                (part2 > 0))
            {
                return (double)part1 / (double)part2;
            }

            return 1;
        }

        // Probe media file for video parameters.
        private static bool ProbeVideoStream(FileInfo file, ProbeInfo probeInfo, Func<bool> Cancelled, Func<string?, string?> RunProbe)
        {
            List<string> probeParameters = new List<string>
            {
                "index",
                "width",
                "height",
                "sample_aspect_ratio",
                "display_aspect_ratio",
                "nb_read_packets"
            };

            ProbeVideoCommandBuilder probeCommandBuilder = new ProbeVideoCommandBuilder();

            string? output = RunProbe(probeCommandBuilder.BuildCommand(file, probeParameters, ProbeFlags.CountPackages));
            if (Cancelled())
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(output))
            {
                return false;
            }

            foreach (string line in output.Replace("\r", string.Empty).Split(new char[] { '\n' }))
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                string[] parameters = line.Split(new char[] { ',' });

                if (parameters.Length != 6)
                {
                    return false;
                }

                if (int.TryParse(parameters[(int)VideoParameterIndex.Index], out int videoStreamIndex) &&
                    int.TryParse(parameters[(int)VideoParameterIndex.Width], out int width) &&
                    int.TryParse(parameters[(int)VideoParameterIndex.Height], out int height) &&
                    long.TryParse(parameters[(int)VideoParameterIndex.FrameCount], out long frameCount) &&
                    (width > 0) &&
                    (height > 0) &&
                    (frameCount > 0))
                {
                    probeInfo.VideoStreamIndex = videoStreamIndex;
                    probeInfo.Width = width;
                    probeInfo.Height = height;
                    probeInfo.FrameCount = frameCount;
                    probeInfo.SampleAspectRatio = ParseRatio(parameters[(int)VideoParameterIndex.SampleAspectRatio]);
                    probeInfo.DisplayAspectRatio = ParseRatio(parameters[(int)VideoParameterIndex.DisplayAspectRatio]);

                    return true;
                }
            }

            return false;
        }

        // Probe media for audio parameters.
        private static bool ProbeAudioStream(FileInfo file, ProbeInfo probeInfo, Func<bool> Cancelled, Func<string?, string?> RunProbe)
        {
            List<string> probeParameters = new List<string>
            {
                "index"
            };

            ProbeAudioCommandBuilder probeCommandBuilder = new ProbeAudioCommandBuilder();

            string? output = RunProbe(probeCommandBuilder.BuildCommand(file, probeParameters, ProbeFlags.None));
            if (Cancelled())
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(output))
            {
                probeInfo.HasAudio = false;
                return true;
            }

            foreach (string line in output.Replace("\r", string.Empty).Split(new char[] { '\n' }))
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                string[] parameters = line.Split(new char[] { ',' });

                if (parameters.Length != 1)
                {
                    return false;
                }

                if (int.TryParse(parameters[(int)AudioParameterIndex.Index], out int audioStreamIndex))
                {
                    probeInfo.AudioStreamIndex = audioStreamIndex;
                    probeInfo.HasAudio = true;

                    return true;
                }
            }

            return false;
        }

        // Get parameters from probing media file.
        internal static bool GetProbeInfo(FileInfo file, Func<bool> Cancelled, Func<string?, string?> RunProbe, out ProbeInfo? probeInfo)
        {
            probeInfo = new ProbeInfo();

            if (ProbeVideoStream(file, probeInfo, Cancelled, RunProbe) &&
                ProbeAudioStream(file, probeInfo, Cancelled, RunProbe))
            {
                return true;
            }

            probeInfo = null;
            return false;
        }

        // Probe frame count from specific media stream.
        internal static bool ProbeFrameCount(FileInfo file, int streamIndex, Func<bool> Cancelled, Func<string?, string?> RunProbe, out long frameCount)
        {
            frameCount = 0;

            List<string> probeParameters = new List<string>
            {
                "nb_read_packets"
            };

            ProbeFrameCountCommandBuilder probeCommandBuilder = new ProbeFrameCountCommandBuilder(streamIndex);

            string? output = RunProbe(probeCommandBuilder.BuildCommand(file, probeParameters, ProbeFlags.CountPackages));
            if (Cancelled())
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(output))
            {
                return false;
            }

            return long.TryParse(output, out frameCount);
        }
        #endregion Probing
    }
}
