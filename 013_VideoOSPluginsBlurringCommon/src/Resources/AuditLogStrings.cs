namespace VideoOS.Plugins.Blurring.Common.Resources
{
    /// <summary>
    /// Strings of AuditLogStrings.resx, read by name through its ResourceManager in the current UI culture.
    /// </summary>
    public class AuditLogStrings
    {
        /// <summary>
        /// Created on first read and reused after that. The null check is not locked, so two
        /// threads reading first at the same time may each build one.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        internal AuditLogStrings() { }

        public static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("VideoOS.Plugins.Blurring.Common.Resources.AuditLogStrings", typeof(AuditLogStrings).Assembly));

        /// <summary>
        /// Left null, every lookup below follows the calling thread's UI culture. Setting it
        /// switches all three strings at once.
        /// </summary>
        public static System.Globalization.CultureInfo Culture { get; set; }

        public static string AuditLogMessageConfigurationCategory => ResourceManager.GetString("AuditLogMessageConfigurationCategory", Culture);

        public static string AuditLogMessageSourceType => ResourceManager.GetString("AuditLogMessageSourceType", Culture);

        public static string AuditLogMessageTimerSettingModified => ResourceManager.GetString("AuditLogMessageTimerSettingModified", Culture);
    }
}
