/*
 * Exposes a read-only folder path; implementations decide its value.
 */
namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public interface IDownloadFolder
    {
        string Path { get; }
    }
}
