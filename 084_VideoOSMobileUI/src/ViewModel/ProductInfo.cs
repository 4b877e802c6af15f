namespace VideoOS.Mobile.UI.ViewModel
{
    /// <summary>
    /// Class defined by internal tools at build time to include information about build versions.
    /// </summary>
    public abstract class ProductInfo
    {
        /// <summary>
        /// Version parts are strings; ProductVersion joins Major, Minor, Build and Revision as
        /// 23.2.34.1.
        /// </summary>
        public const string Major = "23";
        public const string Minor = "2";
        public const string Build = "34";
        public const string BuildDate = "6/6/2023 11:54:57 AM";
        public const string Revision = "1";
        public const string ProductVersion = "23.2.34.1";
        /// <summary>
        /// Holds only Major.Minor, so builds differing only in build or revision share it.
        /// </summary>
        public const string CommunicationVersion = "23.2";
        public const string ServerProductCodeCode = "1";
    }
}
