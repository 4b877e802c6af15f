/*
 * A mutable width and height pair that can be filled from a named preset. Both constructors go
 * through SetResolution, and the parameterless one starts at 1920x1080.
 */
namespace VideoOS.MediaMerger.MergeTool.Options
{
    public class Resolution
    {
        public int Width { get; set; }
        public int Height { get; set; }

        public Resolution()
        {
            SetResolution(ResolutionPreset.FullHD);
        }
        
        public Resolution(ResolutionPreset preset)
        {
            SetResolution(preset);
        }

        public void SetResolution(ResolutionPreset preset)
        {
            // A preset that matches no case leaves Width and Height unchanged, so in the preset
            // constructor both stay 0.
            switch (preset)
            {
                case ResolutionPreset.VGA:
                    Width = 640;
                    Height = 480;
                    break;
                case ResolutionPreset.HD:
                    Width = 1280;
                    Height = 720;
                    break;
                case ResolutionPreset.FullHD:
                    Width = 1920;
                    Height = 1080;
                    break;
                case ResolutionPreset.UHD4k:
                    Width = 3840;
                    Height = 2160;
                    break;
            }
        }
    }
}
