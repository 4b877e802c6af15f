/*
 * Forwards existence checks, opening, and whole-file reads and writes to System.IO.File behind
 * IFileService, so code can be given another file system.
 */
using System.IO;

namespace VideoOS.Common.EnvironmentServices
{
    /// <summary>The file system behind an interface, so callers can be given another one.</summary>
    public interface IFileService
    {
        bool Exists(string path);
        Stream Open(string path, FileMode mode, FileAccess access);
        Stream Open(string path, FileMode mode, FileAccess access, FileShare share);
        string ReadAllText(string path);
        void WriteAllText(string path, string contents);
    }

    public class FileService : IFileService
    {
        public bool Exists(string path) => File.Exists(path);
        /// <summary>
        /// Without a share argument, File.Open opens the file with no sharing, so other openers are
        /// shut out while the stream is open. Use the overload with FileShare to allow them.
        /// </summary>
        public Stream Open(string path, FileMode mode, FileAccess access) => File.Open(path, mode, access);
        public Stream Open(string path, FileMode mode, FileAccess access, FileShare share) => File.Open(path, mode, access, share);
        public string ReadAllText(string path) => File.ReadAllText(path);
        public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);
    }
}
