using System;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Fmp4FragmentInfo : IFmp4FragmentInfo
    {
        /// <summary>
        ///     Required by the MSE/Safari if the FirstFrameTimeUtc is not 0, thus align it to the upcoming first frame.
        /// </summary>
        public DateTime FirstFrameTimeUtc { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Track ids start at 1 because the standard does not allow 0.
        /// </summary>
        public uint TrackId { get; set; } = 1; // should start on '1', since zero is a no-no according to standard

        /// <inheritdoc />
        public uint CodecType { get; set; }

        /// <inheritdoc />
        public Fmp4FragmenterState FragmenterState { get; set; } = new Fmp4FragmenterState();

        /// <summary>
        /// Total duration of the segment as a time span.
        /// </summary>
        public TimeSpan WholeSegmentDuration { get; set; }

        /// <inheritdoc />
        public Mp4MuxerCodecOutputParameters CodecOutputParams { get; set; } = new Mp4MuxerCodecOutputParameters();

        /// <summary>
        /// Ticks per second used for every sample duration and decode time written to the fragment.
        /// </summary>
        public uint TimeScaleInFmp4 { get; set; }
    }
}
