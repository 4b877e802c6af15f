namespace VideoOS.Plugins.AdaptiveView.Resources
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>The plug-in's icon and texts (Resources.resx).</summary>
    internal class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager => _resourceManager ?? (_resourceManager = new ResourceManager("VideoOS.Plugins.AdaptiveView.Resources.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap Adaptive_View => (Bitmap)ResourceManager.GetObject("Adaptive_View", Culture);

        internal static string AdaptiveViewItem => ResourceManager.GetString("AdaptiveViewItem", Culture);
    }
}
