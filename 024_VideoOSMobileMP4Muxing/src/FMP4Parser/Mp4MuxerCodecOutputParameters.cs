/*
 * Holds codec output values (Width, Height, Profile, Level, Constrains, Compatibility) as plain
 * settable properties with no checks.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Mp4MuxerCodecOutputParameters
    {
        public uint Width { get; set; }
        public uint Height { get; set; }
        public uint Profile { get; set; }
        public uint Level { get; set; }
        public ulong Constrains { get; set; }
        public uint Compatibility { get; set; }
    }
}
