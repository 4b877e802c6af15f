namespace VideoOS.Mobile.CommonUtilities
{
    /// <summary>
    /// Contain information about the product
    /// </summary>
    public abstract class ProductInfo
    {
        /// <summary>Product version</summary>
        public const string Major = "23";

        /// <summary>Product version</summary>
        public const string Minor = "2";

        /// <summary>Product version</summary>
        public const string Build = "34";

        /// <summary>Product version</summary>
        public const string BuildDate = "6/6/2023 11:54:57 AM";

        /// <summary>Product version</summary>
        public const string Revision = "1";

        /// <summary>Product version</summary>
        public const string ProductVersion = Major + "." + Minor + "." + Build + "." + Revision;

        /// <summary>
        /// Communication version
        /// </summary>
        public const string CommunicationVersion = Major + "." + Minor;

        /// <summary>
        /// Server product code
        /// </summary>
        public const string ServerProductCodeCode = "1";
    }
}
