/*
 * Creates the 'hvc1' entry, and everything else comes from HevcSampleEntry.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{


    public class Hvc1Entry : HevcSampleEntry
    {
        public Hvc1Entry() : base("hvc1")
        {
        }
    }
}
