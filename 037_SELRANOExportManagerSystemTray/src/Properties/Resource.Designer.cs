namespace SELRANO.ExportManager.SystemTray.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the tray icons (Resource.resx).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SELRANO.ExportManager.SystemTray.Properties.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Icon exporter {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("exporter")));
            }
        }
        
        internal static System.Drawing.Icon exporter_running {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("exporter_running")));
            }
        }
        
        internal static System.Drawing.Icon exporter_stopped {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("exporter_stopped")));
            }
        }
        
        internal static System.Drawing.Icon exporter_starting {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("exporter_starting")));
            }
        }
    }
}
