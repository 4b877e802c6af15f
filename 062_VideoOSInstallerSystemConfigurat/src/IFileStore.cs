/*
 * Stores file content under a name asynchronously, from Base64 text or raw bytes, with
 * cancellation, returning a string.
 */
using System.Threading;
using System.Threading.Tasks;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public interface IFileStore
    {
        Task<string> StoreFileAsync(string fileContentBase64, string fileName, CancellationToken token);
        Task<string> StoreFileAsync(byte[] fileContent, string fileName, CancellationToken token);
    }
}
