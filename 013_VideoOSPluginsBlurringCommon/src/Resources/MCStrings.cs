namespace VideoOS.Plugins.Blurring.Common.Resources
{
    /// <summary>
    /// Strings of MCStrings.resx, read by name through its ResourceManager in the current UI culture.
    /// </summary>
    public class MCStrings
    {
        private static System.Resources.ResourceManager resourceMan;

        internal MCStrings() { }

        public static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("VideoOS.Plugins.Blurring.Common.Resources.MCStrings", typeof(MCStrings).Assembly));

        public static System.Globalization.CultureInfo Culture { get; set; }

        public static string BlurringConfigurationName => ResourceManager.GetString("BlurringConfigurationName", Culture);
    }
}
