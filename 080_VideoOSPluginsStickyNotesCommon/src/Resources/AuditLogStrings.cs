/*
 * Exposes the sticky notes plug-in's audit log texts from the embedded AuditLogStrings resource.
 * Each static property looks up its name through one lazily created ResourceManager every time it
 * is read, in the culture held by Culture.
 */
namespace VideoOS.Plugins.StickyNotes.Common.Resources
{
    /// <summary>
    /// Strings of AuditLogStrings.resx, read by name through its ResourceManager in the current UI culture.
    /// </summary>
    public class AuditLogStrings
    {
        private static System.Resources.ResourceManager resourceMan;

        internal AuditLogStrings() { }

        /// <summary>
        /// Created on first use and then reused. The base name must match the resource's
        /// namespace-qualified name, or lookups fail with MissingManifestResourceException.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("VideoOS.Plugins.StickyNotes.Common.Resources.AuditLogStrings", typeof(AuditLogStrings).Assembly));

        /// <summary>
        /// When null, the ResourceManager uses the thread's current UI culture. Setting it switches
        /// every property at once.
        /// </summary>
        public static System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString returns null when the name is absent from the resource.
        /// </summary>
        public static string AuditLogMessageNoteOperationCategory => ResourceManager.GetString("AuditLogMessageNoteOperationCategory", Culture);

        public static string AuditLogMessageSourceType => ResourceManager.GetString("AuditLogMessageSourceType", Culture);

        public static string AuditLogMessageNoteCreatedMessage => ResourceManager.GetString("AuditLogMessageNoteCreatedMessage", Culture);

        public static string AuditLogMessageNoteUpdatedMessage => ResourceManager.GetString("AuditLogMessageNoteUpdatedMessage", Culture);

        public static string AuditLogMessageNoteDeletedMessage => ResourceManager.GetString("AuditLogMessageNoteDeletedMessage", Culture);

        public static string AuditLogMessageImportanceLevelCreatedMessage => ResourceManager.GetString("AuditLogMessageImportanceLevelCreatedMessage", Culture);

        public static string AuditLogMessageImportanceLevelUpdatedMessage => ResourceManager.GetString("AuditLogMessageImportanceLevelUpdatedMessage", Culture);

        public static string AuditLogMessageImportanceLevelDeletedMessage => ResourceManager.GetString("AuditLogMessageImportanceLevelDeletedMessage", Culture);

        public static string AuditLogMessageImportanceLevelOrderChangedMessage => ResourceManager.GetString("AuditLogMessageImportanceLevelOrderChangedMessage", Culture);
    }
}
