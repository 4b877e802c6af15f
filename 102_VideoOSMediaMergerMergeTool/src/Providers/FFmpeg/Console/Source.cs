/*
 * Pairs a caller's SourceFile with its probe results, and carries the per-file transcode state and
 * temporary output that MergeProvider sets while transcoding and reads during merge and cleanup.
 */
using System;
using System.IO;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console
{
    internal class Source
    {
        /// <summary>
        /// Each instance gets its own Guid; the transcode output is named after SourceFile.Id, not
        /// this value.
        /// </summary>
        private Guid _id = Guid.NewGuid();
        internal SourceFile SourceFile { get; private set; }
        /// <summary>
        /// Null until a transcode produces output with data.
        /// </summary>
        internal FileInfo? TranscodedFile { get; set; } = null;
        internal ProbeInfo ProbeInfo { get; private set; }
        internal SourceTranscodeState TranscodeState { get; set; }

        internal Source(SourceFile sourceFile, ProbeInfo probeInfo)
        {
            this.SourceFile = sourceFile;
            this.ProbeInfo = probeInfo;
        }

        internal Guid Id { get => _id; }
    }
}
