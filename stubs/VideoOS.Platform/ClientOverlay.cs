// Stands in for the host SDK (VideoOS.Platform.Client): the image viewer's video effect and overlay placement, and
// the toolbar instance's property-changed notice, as the desktop-client plug-ins use them. Nothing is rendered.
using System;

namespace VideoOS.Platform.Client
{
    public enum OverlayPlacement { TopLeft, Top, TopRight, BottomLeft, Bottom, BottomRight, Center }

    public class ActiveElementsOverlayRenderParameters
    {
        public OverlayPlacement Placement { get; set; }
        public bool ShowAlways { get; set; }
        public int ZOrder { get; set; }
    }

    public partial class ImageViewerAddOn
    {
        /// <summary>The WPF effect the viewer applies to its video; null shows the video as it is.</summary>
        public System.Windows.Media.Effects.Effect VideoEffect { get; set; }

        /// <summary>The overlays now shown on the viewer.</summary>
        public int ActiveElementsOverlayCount => _overlays.Count;
    }

    public abstract partial class ViewItemToolbarPluginInstance
    {
        /// <summary>Raised by the host when a property of the view item (e.g. its camera) changes.</summary>
        public event EventHandler ToolbarPropertyChanged;

        public void OnToolbarPropertyChanged() => ToolbarPropertyChanged?.Invoke(this, EventArgs.Empty);
    }
}
