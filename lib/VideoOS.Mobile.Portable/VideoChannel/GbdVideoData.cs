using System;
using VideoOS.Mobile.Portable.MetaChannel;

namespace VideoOS.Mobile.Portable.VideoChannel
{
    /// <summary>
    /// One encoded video frame (Annex-B bytes) with its times.
    /// </summary>
    public interface IGbdVideoData
    {
        ByteBuffer ByteBuffer { get; }
        bool IsSyncFrame { get; }
        /// <summary>Time of the last sync frame of the stream.</summary>
        DateTime SyncTimeUtc { get; }
        /// <summary>Time of this picture.</summary>
        DateTime PicTimeUtc { get; }
        /// <summary>Time of the picture that follows this one.</summary>
        DateTime NextFrameTimeUtc { get; }
    }

    public class GbdVideoData : IGbdVideoData
    {
        public ByteBuffer ByteBuffer { get; set; }
        public bool IsSyncFrame { get; set; }
        public DateTime SyncTimeUtc { get; set; }
        public DateTime PicTimeUtc { get; set; }
        public DateTime NextFrameTimeUtc { get; set; }
    }
}
