namespace VideoOS.Plugins.WebHooks.Localization.Resources {
    /// <summary>
    /// Audit log texts of the WebHooks plug-in (AuditLogStrings.resx); read by name through a
    /// ResourceManager built on this type.
    /// </summary>
    public class AuditLogStrings {
        
        private static System.Resources.ResourceManager resourceMan;
        
        internal AuditLogStrings() {
        }
        
        public static System.Resources.ResourceManager ResourceManager {
            get {
                return resourceMan ?? (resourceMan = new System.Resources.ResourceManager(typeof(AuditLogStrings)));
            }
        }
    }
}
