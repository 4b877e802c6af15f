/*
 * Data holders for H.265 profile_tier_level results: the general profile and level, and one entry
 * per sub-layer whose profile and level are optional.
 */
using System.Collections.Generic;

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H265
{
    /// <summary>
    /// Additional For 265 H265 Specification.
    /// Ref. ISO/IEC 14496-10 (Parameter sets)
    /// </summary>
    public class ProfileTierLevelParams
    {
        public byte ProfileSpace;
        public byte TierFlag;
        public byte ProfileIdc;
        public uint ProfileCompatibilityFlags;
        public uint ConstraintsFlags;
    }

    public class SublayerParams
    {
        public ProfileTierLevelParams ProfileTierLevelParams;
        /// <summary>
        /// Stays null when the sub-layer level flag was 0.
        /// </summary>
        public byte? LevelIdc;

        public SublayerParams()
        {
            ProfileTierLevelParams = null;
            LevelIdc = null;
        }
    }

    public class ProfileTierLevel
    {
        public byte LevelIdc;
        public ProfileTierLevelParams ProfileTierLevelParams = new ProfileTierLevelParams();
        /// <summary>
        /// Filled in sub-layer order by the parser.
        /// </summary>
        public readonly List<SublayerParams> SubLayersParams = new List<SublayerParams>();
    }
}
