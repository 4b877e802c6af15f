namespace VideoOS.Transact.AdminPlugin.Resources
{
    using System.Diagnostics;
    using VideoOS.Transact.Common.Resources;

    /// <summary>
    /// Convenience class for accessing OEM specific resource, mostly strings
    /// </summary>
    [DebuggerNonUserCode]
    internal static class OemResources
    {
        #region fields

        /// <summary>
        /// The class we use as a simple wrapper around the resources
        /// </summary>
        private static OemResourcePackageHelper _resourcePackage = new OemResourcePackageHelper();

        /// <summary>
        /// Backing field for BannerLeft
        /// </summary>
        private static System.Drawing.Image _bannerLeft = null;

        /// <summary>
        /// Backing field for BannerMiddle
        /// </summary>
        private static System.Drawing.Image _bannerMiddle = null;

        /// <summary>
        /// Backing field for BannerRight
        /// </summary>
        private static System.Drawing.Image _bannerRight = null;

        #endregion

        #region properties

        /// <summary>
        /// Gets the name of the OEM's company
        /// </summary>
        public static string Manufacturer
        {
            // Each text is looked up from the resource package on every access and is not cached,
            // unlike the banner images.
            get { return _resourcePackage.GetResourceString("Manufacturer"); }
        }

        /// <summary>
        /// Gets the name of the product for the OEM in long form.
        /// </summary>
        public static string TransactProductName
        {
            get { return _resourcePackage.GetResourceString("TransactProductName"); }
        }

        /// <summary>
        /// Gets the name of the product for the OEM in short form.
        /// </summary>
        public static string TransactProductNameShort
        {
            get { return _resourcePackage.GetResourceString("TransactProductNameShort"); }
        }

        /// <summary>
        /// Gets the name of the product for the OEM without any ™ or other characters generated in code, intended for displays where we own that kind of generation.
        /// This is an attempt to get around flaw in font handling of font definitions.
        /// </summary>
        public static string TransactProductNamePlain
        {
            // Use this name wherever the display code adds its own trademark or similar marks, so
            // those marks are not duplicated.
            get { return _resourcePackage.GetResourceString("TransactProductNamePlain"); }
        }

        /// <summary>
        /// Gets the name of the client product the OEM uses to manage and view video.
        /// </summary>
        public static string SmartClientProductName
        {
            get { return _resourcePackage.GetResourceString("SmartClientProductName"); }
        }

        /// <summary>
        /// Gets the left part to use in Banners
        /// </summary>
        public static System.Drawing.Image BannerLeft
        {
            get
            {
                if (_bannerLeft == null)
                {
                    // Each banner image is loaded once on first access and then cached for the
                    // life of the process. If the resource returns null, the load is retried on
                    // every access.
                    _bannerLeft = _resourcePackage.GetResourceImage("BannerLeft");
                }
                return _bannerLeft;
            }
        }

        /// <summary>
        /// Gets the middle part to use in Banners, which has gradient with brand-colors, mirrored in Banner Right part, in pixel size 1 (width) x shorter (height).
        /// </summary>
        public static System.Drawing.Image BannerMiddle
        {
            get
            {
                if (_bannerMiddle == null)
                {
                    _bannerMiddle = _resourcePackage.GetResourceImage("BannerMiddle");
                }
                return _bannerMiddle;
            }
        }

        /// <summary>
        /// Gets the right part to use in Banners
        /// </summary>
        public static System.Drawing.Image BannerRight
        {
            get
            {
                if (_bannerRight == null)
                {
                    _bannerRight = _resourcePackage.GetResourceImage("BannerRight");
                }
                return _bannerRight;
            }
        }

        #endregion
    }
}
