namespace SELRANO.WPF.ExportDataManager.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the tree icons (Resources.resx).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SELRANO.WPF.ExportDataManager.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap exporter {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("exporter")));
            }
        }
        
        internal static System.Drawing.Bitmap exporter_locked {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("exporter_locked")));
            }
        }
        
        internal static System.Drawing.Bitmap folder {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder")));
            }
        }
        
        internal static System.Drawing.Bitmap folder_home {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_home")));
            }
        }
        
        internal static System.Drawing.Bitmap folder_doc {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_doc")));
            }
        }
    }
}
