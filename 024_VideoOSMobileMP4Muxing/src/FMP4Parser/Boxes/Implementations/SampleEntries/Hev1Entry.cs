namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{
    /// <summary>
    /// ISO/IEC 14496-15:2017(E) - 8.4. Sample entry name 'hev1'
    /// </summary>
    public class Hev1Entry : HevcSampleEntry
    {
        /// <summary>
        /// Only the box type differs from 'hvc1'.
        /// </summary>
        public Hev1Entry() : base("hev1")
        {
        }
    }
}
