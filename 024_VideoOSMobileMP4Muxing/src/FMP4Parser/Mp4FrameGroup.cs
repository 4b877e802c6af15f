/*
 * Builds the samples of one fragment from an ordered list of frames. Its base decode time is the
 * first frame's time, and each following frame's start is chained from the durations of the frames
 * before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Mp4FrameGroup : IMp4FrameGroup
    {
        /// <summary>
        /// Uses Mp4Frame.Factory for the frames.
        /// </summary>
        public Mp4FrameGroup(IReadOnlyList<IGbdVideoData> videoFrames,
                             IFmp4FragmentInfo fmp4FragmentInfo,
                             IMp4MuxerCodecImpl mp4MuxerCodecImplementer)
            : this(videoFrames, fmp4FragmentInfo, mp4MuxerCodecImplementer, Mp4Frame.Factory)
        {
        }

        private readonly List<IMp4Frame> _frames = new List<IMp4Frame>();

        public Mp4FrameGroup(IReadOnlyList<IGbdVideoData> videoFrames,
                             IFmp4FragmentInfo fmp4FragmentInfo,
                             IMp4MuxerCodecImpl mp4MuxerCodecImplementer, Func<IGbdVideoData, IFmp4FragmentInfo, IMp4MuxerCodecImpl, uint, IMp4Frame> frameFactory)
        {
            // An empty videoFrames list throws here; a first frame 2 s after FirstFrameTimeUtc at
            // scale 1000 gives 2000.
            BaseMediaDecodeTime = videoFrames.First().FrameTimeInScale(fmp4FragmentInfo.TimeScaleInFmp4, fmp4FragmentInfo.FirstFrameTimeUtc);

            // Running start handed to each frame, so with 40-tick frames it goes 2000, 2040, 2080.
            var prevSampleStartTime = (uint) BaseMediaDecodeTime;
            foreach (var frame in videoFrames)
            {
                var mp4Frame = frameFactory(frame, fmp4FragmentInfo, mp4MuxerCodecImplementer, prevSampleStartTime);
                // A frame without a duration leaves the running start where it is for the next
                // frame.
                if (mp4Frame.TrunSample.SampleDuration.HasValue)
                {
                    prevSampleStartTime += mp4Frame.TrunSample.SampleDuration.Value;
                }

                _frames.Add(mp4Frame);
            }
        }

        /// <inheritdoc />
        public ulong BaseMediaDecodeTime { get; private set; }

        /// <inheritdoc />
        public IReadOnlyList<IMp4Frame> Frames
        {
            get { return _frames; }
        }
    }
}
