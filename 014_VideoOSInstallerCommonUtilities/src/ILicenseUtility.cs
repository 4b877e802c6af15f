namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>
    /// This is the interface for the license utility.
    /// </summary>
    public interface ILicenseUtility
    {
        /// <summary>
        /// Check if the license has the Evidence Lock feature
        /// </summary>
        /// <param name="valueIfError">return this value if Evidence Lock cannot be determined</param>
        /// <returns>true if the license has the Evidence Lock feature, valueIfError if it cannot be determined</returns>
        bool HasEvidenceLockFeature(bool valueIfError);
    }
}
