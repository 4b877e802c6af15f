using System.IO;

namespace VideoOS.Utilities.EnvironmentServices
{
    /// <summary>
    /// The file system as a service, so that callers can be handed another one.
    /// </summary>
    public interface IFileService
    {
        bool Exists(string path);

        Stream Open(string path, FileMode mode, FileAccess access);
    }

    /// <summary>
    /// The machine's file system.
    /// </summary>
    public class FileService : IFileService
    {
        public bool Exists(string path) => File.Exists(path);

        public Stream Open(string path, FileMode mode, FileAccess access) => File.Open(path, mode, access);
    }
}
