/*
 * Gives typed access to the plug-in's localized texts. Each property reads the key that matches
 * its own name from the embedded resources named
 * "VideoOS.RestrictedMedia.Plugin.SC.Resources.Strings" in this assembly, in the culture held by
 * Culture. The ResourceManager is built on first use and reused after that, so a change to Culture
 * shows on the next read of any text.
 */
namespace VideoOS.RestrictedMedia.Plugin.SC.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>The plug-in's user interface texts (Strings.resx).</summary>
    public class Strings
    {
        /// <summary>
        /// Filled on first access by the ResourceManager property; there is no lock, so two threads
        /// reading it for the first time at once may each build a manager, and the last assignment
        /// is the one kept.
        /// </summary>
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager => _resourceManager ?? (_resourceManager = new ResourceManager("VideoOS.RestrictedMedia.Plugin.SC.Resources.Strings", typeof(Strings).Assembly));

        /// <summary>
        /// Null by default; ResourceManager.GetString with a null culture uses the thread's current
        /// UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString falls back through parent cultures to the neutral resources and returns null
        /// if the key is found in none of them.
        /// </summary>
        public static string RestrictedMediaButtonCreate => ResourceManager.GetString("RestrictedMediaButtonCreate", Culture);
        public static string RestrictedMediaButtonUpdate => ResourceManager.GetString("RestrictedMediaButtonUpdate", Culture);
        public static string RestrictedMediaButtonEditLiveToolTip => ResourceManager.GetString("RestrictedMediaButtonEditLiveToolTip", Culture);
        public static string RestrictedMediaButtonEditPlaybackToolTip => ResourceManager.GetString("RestrictedMediaButtonEditPlaybackToolTip", Culture);
        public static string RestrictedMediaButtonRemoveLiveToolTip => ResourceManager.GetString("RestrictedMediaButtonRemoveLiveToolTip", Culture);
        public static string RestrictedMediaButtonRemovePlaybackToolTip => ResourceManager.GetString("RestrictedMediaButtonRemovePlaybackToolTip", Culture);
        public static string RestrictedMediaButtonViewLiveToolTip => ResourceManager.GetString("RestrictedMediaButtonViewLiveToolTip", Culture);
        public static string RestrictedMediaButtonViewPlaybackToolTip => ResourceManager.GetString("RestrictedMediaButtonViewPlaybackToolTip", Culture);
        /// <summary>
        /// The dialog titles come in pairs for live and playback, matching the create and edit
        /// modes of RestrictedMediaMode.
        /// </summary>
        public static string RestrictedMediaCreateLiveDialogTitle => ResourceManager.GetString("RestrictedMediaCreateLiveDialogTitle", Culture);
        public static string RestrictedMediaCreatePlaybackDialogTitle => ResourceManager.GetString("RestrictedMediaCreatePlaybackDialogTitle", Culture);
        public static string RestrictedMediaEditLiveDialogTitle => ResourceManager.GetString("RestrictedMediaEditLiveDialogTitle", Culture);
        public static string RestrictedMediaEditPlaybackDialogTitle => ResourceManager.GetString("RestrictedMediaEditPlaybackDialogTitle", Culture);
        public static string RestrictedMediaRemoveDialogTitle => ResourceManager.GetString("RestrictedMediaRemoveDialogTitle", Culture);
        public static string RestrictedMediaRemoveLiveDialogTitle => ResourceManager.GetString("RestrictedMediaRemoveLiveDialogTitle", Culture);
        /// <summary>
        /// Every key here is the property's own name, so renaming a property without also renaming
        /// the resource entry makes it read null.
        /// </summary>
        public static string RestrictedMediaExitLiveInformationMessage => ResourceManager.GetString("RestrictedMediaExitLiveInformationMessage", Culture);
        public static string RestrictedMediaProgressDetails => ResourceManager.GetString("RestrictedMediaProgressDetails", Culture);
        public static string RestrictedMediaProgressHide => ResourceManager.GetString("RestrictedMediaProgressHide", Culture);
        public static string RestrictedMediaRemoveLiveCheckBoxCheckedMessageText => ResourceManager.GetString("RestrictedMediaRemoveLiveCheckBoxCheckedMessageText", Culture);
    }
}
