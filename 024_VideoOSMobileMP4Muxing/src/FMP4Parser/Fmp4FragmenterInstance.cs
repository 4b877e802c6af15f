/*
 * Picks the codec implementation by the fragment info's codec type and delegates fragment creation
 * to Fmp4Fragmenter. Returns null when no implementation handles that codec type.
 */
using System.Collections.Generic;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Fmp4FragmenterInstance : IFmp4Fragmenter
    {
        private readonly Dictionary<uint, IMp4MuxerCodecImpl> _codecImplementers = new Dictionary<uint, IMp4MuxerCodecImpl>();

        public Fmp4FragmenterInstance(
            IReadOnlyCollection<IMp4MuxerCodecImpl> codecImplementers)
        {
            // Dictionary.Add throws if two implementations report the same CodecType.
            foreach (var codecImplementer in codecImplementers)
                _codecImplementers.Add(codecImplementer.CodecType, codecImplementer);
        }

        public byte[] CreateFragment(RootBox rootBox, IReadOnlyList<IGbdVideoData> listFrames, IFmp4FragmentInfo fmp4FragmentInfo)
        {
            // For an unknown codec, rootBox is left untouched.
            if (!_codecImplementers.ContainsKey(fmp4FragmentInfo.CodecType))
                return null;
            return Fmp4Fragmenter.CreateFragment(rootBox, listFrames, fmp4FragmentInfo,
                _codecImplementers[fmp4FragmentInfo.CodecType]);
        }
    }
}
