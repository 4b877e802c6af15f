namespace WelveDex.UserControls {
    /// <summary>
    ///   The strongly-typed resource class over Resource1.resx: the texts the code reads by name.
    /// </summary>
    internal class Resource1 {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WelveDex.UserControls.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string LayersGridControl_Description => ResourceManager.GetString("LayersGridControl_Description", Culture);
        internal static string LayersGridControl_Isolate => ResourceManager.GetString("LayersGridControl_Isolate", Culture);
        internal static string LayersGridControl_Name => ResourceManager.GetString("LayersGridControl_Name", Culture);
        internal static string LayersGridControl_SelectAll => ResourceManager.GetString("LayersGridControl_SelectAll", Culture);
        internal static string LayersGridControl_ShowAll => ResourceManager.GetString("LayersGridControl_ShowAll", Culture);
        internal static string LayersGridControl_Thaw => ResourceManager.GetString("LayersGridControl_Thaw", Culture);
        internal static string LayersGridControl_ThawAll => ResourceManager.GetString("LayersGridControl_ThawAll", Culture);
        internal static string LayersGridControl_Visibility => ResourceManager.GetString("LayersGridControl_Visibility", Culture);
    }
}
