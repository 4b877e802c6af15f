namespace VideoOS.Verticals.Healthcare.MC.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AuditLogStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AuditLogStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VideoOS.Verticals.Healthcare.MC.Resources.AuditLogStrings", typeof(AuditLogStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following comma separated cameras has been added
        ///on {0} configuration: {1}.
        /// </summary>
        public static string AuditLogMessageConfigurationCategory {
            get {
                return ResourceManager.GetString("AuditLogMessageConfigurationCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following comma separated cameras has been added
        ///to {0}: {1}.
        /// </summary>
        public static string AuditLogMessageDevicesAdded {
            get {
                return ResourceManager.GetString("AuditLogMessageDevicesAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following comma separated cameras has been removed
        ///on {0} configuration: {1}.
        /// </summary>
        public static string AuditLogMessageDevicesRemoved {
            get {
                return ResourceManager.GetString("AuditLogMessageDevicesRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the everyday system.
        /// </summary>
        public static string AuditLogMessageSourceType {
            get {
                return ResourceManager.GetString("AuditLogMessageSourceType", resourceCulture);
            }
        }
    }
}
