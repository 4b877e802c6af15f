/*
 * Converts frame timestamps into fMP4 timescale ticks, measured from a chosen first-frame time or,
 * in the shorter overloads, from the frame's own SyncTimeUtc.
 */
using System.Runtime.CompilerServices;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public static class GbdVideoDataExtensions
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint FrameTimeInScale(this IGbdVideoData videoData, uint timeScale)
        {
            return FrameTimeInScale(videoData, timeScale, videoData.SyncTimeUtc);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint FrameTimeInScale(this IGbdVideoData videoData, uint timeScale, System.DateTime firstFrameTimeUtc)
        {
            // Example: PicTimeUtc 0.5 s after firstFrameTimeUtc with timeScale 90000 gives 45000;
            // fractional ticks are truncated by the cast.
            return (uint) ((videoData.PicTimeUtc - firstFrameTimeUtc).TotalSeconds * timeScale);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint RelativeFrameTimeInScale(this IGbdVideoData videoData, uint timeScale, uint fragmentStartTime)
        {
            return RelativeFrameTimeInScale(videoData, timeScale, fragmentStartTime, videoData.SyncTimeUtc);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint RelativeFrameTimeInScale(this IGbdVideoData videoData, uint timeScale, uint fragmentStartTime, System.DateTime firstFrameTimeUtc)
        {
            // Gives the ticks from fragmentStartTime to the end of this frame, which callers use
            // as its duration; NextFrameTimeUtc 1.04 s after the origin, scale 1000, start 1000
            // gives 40.
            return (uint) ((videoData.NextFrameTimeUtc - firstFrameTimeUtc).TotalSeconds * timeScale) - fragmentStartTime;
        }
    }
}
