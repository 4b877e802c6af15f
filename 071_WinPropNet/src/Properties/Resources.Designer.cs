namespace WinPropNet.Properties {
    /// <summary>
    ///   The strongly-typed resource class over Resources.resx: the button images WinPropDEUsrCtr shows.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WinPropNet.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap unlocked => (global::System.Drawing.Bitmap)ResourceManager.GetObject("unlocked");
        internal static global::System.Drawing.Bitmap locked => (global::System.Drawing.Bitmap)ResourceManager.GetObject("locked");
        internal static global::System.Drawing.Bitmap Ok => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Ok");
        internal static global::System.Drawing.Bitmap cancel => (global::System.Drawing.Bitmap)ResourceManager.GetObject("cancel");
    }
}
