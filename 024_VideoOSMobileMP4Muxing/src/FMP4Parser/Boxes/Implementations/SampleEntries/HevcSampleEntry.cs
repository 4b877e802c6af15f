/*
 * Adds to VisualSampleEntry a way to reach the HEVC decoder configuration, which is kept as the
 * entry's first child box.
 */
using System.Linq;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{
    public class HevcSampleEntry : VisualSampleEntry
    {
        public HevcSampleEntry(string boxType) : base(boxType)
        {
        }

        public HevcDecoderConfigurationBox HevcDecoderConfigurationBox
        {
            // Returns null when there are no children or when the first child is some other box
            // type.
            get => Children.FirstOrDefault() as HevcDecoderConfigurationBox;
            set
            {
                // Inserts the value at the front when the first child is not a configuration box,
                // and otherwise replaces that first child.
                if (!Children.Any() || !(Children[0] is HevcDecoderConfigurationBox))
                {
                    Children.Insert(0, value);
                    return;
                }

                Children[0] = value;
            }
        }
    }
}
