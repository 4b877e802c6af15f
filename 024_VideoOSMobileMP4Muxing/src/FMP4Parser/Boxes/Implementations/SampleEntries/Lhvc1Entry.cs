namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{
    /// <summary>
    /// ISO/IEC 14496-15:2017(E) - 9.5. Sample entry name 'lhvc1'
    /// </summary>
    public class Lhvc1Entry
    {
        public Lhvc1Entry()
        {

        }
    }
}
