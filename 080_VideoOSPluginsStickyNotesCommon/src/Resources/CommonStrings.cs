/*
 * Exposes the sticky notes plug-in's name and its importance level captions from the embedded
 * CommonStrings resource. Each is looked up by name on every read, through a shared
 * ResourceManager created lazily, in the culture set on Culture, or the current UI culture when
 * that is null.
 */
namespace VideoOS.Plugins.StickyNotes.Common.Resources
{
    /// <summary>
    /// Strings of CommonStrings.resx, read by name through its ResourceManager in the current UI culture.
    /// </summary>
    public class CommonStrings
    {
        private static System.Resources.ResourceManager resourceMan;

        internal CommonStrings() { }

        public static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("VideoOS.Plugins.StickyNotes.Common.Resources.CommonStrings", typeof(CommonStrings).Assembly));

        public static System.Globalization.CultureInfo Culture { get; set; }

        public static string StickyNotesPluginName => ResourceManager.GetString("StickyNotesPluginName", Culture);

        public static string ImportanceLevelGeneral => ResourceManager.GetString("ImportanceLevelGeneral", Culture);

        public static string ImportanceLevelWarning => ResourceManager.GetString("ImportanceLevelWarning", Culture);
    }
}
