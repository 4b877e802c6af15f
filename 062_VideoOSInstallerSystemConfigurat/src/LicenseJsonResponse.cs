namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// The answer of a free-licence download: the licence file's content (base64) and its file name,
    /// as IFileStore stores them.
    /// </summary>
    public class LicenseJsonResponse
    {
        public string FileContent { get; set; }

        public string FileName { get; set; }
    }
}
