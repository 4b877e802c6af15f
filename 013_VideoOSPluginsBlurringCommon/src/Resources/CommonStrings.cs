namespace VideoOS.Plugins.Blurring.Common.Resources
{
    /// <summary>
    /// Strings of CommonStrings.resx, read by name through its ResourceManager in the current UI culture.
    /// </summary>
    public class CommonStrings
    {
        private static System.Resources.ResourceManager resourceMan;

        internal CommonStrings() { }

        /// <summary>
        /// The base name must match the embedded resource's full name. If the namespace or the
        /// .resx is renamed, every lookup below fails.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("VideoOS.Plugins.Blurring.Common.Resources.CommonStrings", typeof(CommonStrings).Assembly));

        /// <summary>
        /// Null by default, so the strings follow the current thread's UI culture.
        /// </summary>
        public static System.Globalization.CultureInfo Culture { get; set; }

        public static string BlurringPluginName => ResourceManager.GetString("BlurringPluginName", Culture);

        public static string BlurringTimerSettingName => ResourceManager.GetString("BlurringTimerSettingName", Culture);

        public static string BlurringTimerSettingUnits => ResourceManager.GetString("BlurringTimerSettingUnits", Culture);
    }
}
