/*
 * Checks the file system before a merge by doing real I/O. A source is opened read-only and
 * closed. A missing temp folder is created. The target path is shown to be writable by creating an
 * empty file there and deleting it. Any failure comes out as the exception thrown by these calls.
 */
using System;
using System.IO;

namespace VideoOS.MediaMerger.MergeTool
{
    internal static class FileSystemValidator
    {
        internal static void ValidateTargetFile(FileInfo file)
        {
            if (file == null) { throw new ArgumentNullException(nameof(file)); }
            // An existing target is deleted first, so earlier output at this path is lost even if
            // a later step fails.
            if (file.Exists) { file.Delete(); }
            var directory = file.Directory;
            if (!directory.Exists) { directory.Create(); }
            // Creating and disposing an empty file proves write access; the file is then removed
            // so the merge starts with an empty path.
            using (file.Create()) { }
            file.Delete();
        }

        internal static void ValidateSourceFile(FileInfo file)
        {
            if (file == null) { throw new ArgumentNullException(nameof(file)); }
            using (file.Open(FileMode.Open, FileAccess.Read)) { }
        }

        internal static void ValidateTempFolder(DirectoryInfo directory)
        {
            if (directory == null) { throw new ArgumentNullException(nameof(directory)); }

            if (!directory.Exists) { directory.Create(); }
        }
    }
}
