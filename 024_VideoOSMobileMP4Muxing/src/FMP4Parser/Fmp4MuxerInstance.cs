/*
 * Looks up the codec implementation by the fragment info's codec type, normalizes the time scale
 * in that info, and then builds the full file with Fmp4Muxer. An unknown codec type returns null
 * and changes nothing. Start and Stop do nothing.
 */
using System.Collections.Generic;
using VideoOS.Mobile.Portable.VideoChannel;
using VideoOS.Mobile.Portable.Interfaces;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Fmp4MuxerInstance : IMp4Muxer, IControl
    {
        private readonly Dictionary<uint, IMp4MuxerCodecImpl> _codecImplementers = new Dictionary<uint, IMp4MuxerCodecImpl>();

        public Fmp4MuxerInstance(
            IReadOnlyCollection<IMp4MuxerCodecImpl> codecImplementers)
        {
            // Dictionary.Add throws if two implementations share a CodecType.
            foreach (var codecImplementer in codecImplementers)
                _codecImplementers.Add(codecImplementer.CodecType, codecImplementer);
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public byte[] Mux(IReadOnlyList<GbdVideoData> h264Input, Fmp4FragmentInfo fmp4FragmentInfo)
        {
            if (!_codecImplementers.ContainsKey(fmp4FragmentInfo.CodecType))
                return null;

            // This runs before Create because the mvhd and mdhd boxes read TimeScaleInFmp4 from
            // this same object.
            ValidateFmp4FragmentInfo(h264Input, fmp4FragmentInfo);
            return Fmp4Muxer.Create(h264Input, fmp4FragmentInfo, _codecImplementers[fmp4FragmentInfo.CodecType]);
        }

        public void ValidateFmp4FragmentInfo(IReadOnlyList<GbdVideoData> h264Input, Fmp4FragmentInfo fmp4FragmentInfo)
        {
            // A zero time scale becomes 1000, that is, millisecond ticks; the caller's object is
            // changed in place.
            if (fmp4FragmentInfo.TimeScaleInFmp4 == 0)
                fmp4FragmentInfo.TimeScaleInFmp4 = 1000;

            if(fmp4FragmentInfo.TimeScaleInFmp4 == 0 && h264Input.Count != 0)
            {
                var frameDuration = fmp4FragmentInfo.WholeSegmentDuration.TotalSeconds / h264Input.Count;
                var oneSecond = 1000;
                fmp4FragmentInfo.TimeScaleInFmp4 = (uint)(oneSecond / frameDuration);
            }

            if(fmp4FragmentInfo.TimeScaleInFmp4 == 0)
                fmp4FragmentInfo.TimeScaleInFmp4 = 30303;
        }
    }
}
