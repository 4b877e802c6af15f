using System;
using System.IO;
using System.Security.AccessControl;

namespace VideoOS.Utilities.Cryptography
{
    /// <summary>
    /// Keeps the temporary and the permanent secret as two files in one folder
    /// (for example "idp.tmp" and "idp.sec").
    /// </summary>
    public class FileSecretProvider : ISecretProvider
    {
        private readonly string _tempSecretPath;
        private readonly string _permSecretPath;

        public FileSecretProvider(string folder, string tempSecretFileName, string permSecretFileName)
        {
            if (string.IsNullOrEmpty(folder))
                throw new ArgumentNullException(nameof(folder));
            _tempSecretPath = Path.Combine(folder, tempSecretFileName);
            _permSecretPath = Path.Combine(folder, permSecretFileName);
        }

        public byte[] ReadTempSecret() => Read(_tempSecretPath);

        public byte[] ReadPermSecret() => Read(_permSecretPath);

        /// <summary>
        /// Writes the secret as handed over; the access rule lets the service's account read and
        /// remove it (applied where the file system keeps Windows access rules).
        /// </summary>
        public void WriteTempSecret(byte[] secret, FileSystemAccessRule accessRule)
        {
            Write(_tempSecretPath, secret);
#if NETFRAMEWORK
            if (accessRule != null && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                var security = File.GetAccessControl(_tempSecretPath);
                security.AddAccessRule(accessRule);
                File.SetAccessControl(_tempSecretPath, security);
            }
#endif
        }

        public void WritePermSecret(byte[] protectedSecret) => Write(_permSecretPath, protectedSecret);

        public void DeleteTempSecret() => Delete(_tempSecretPath);

        public void DeletePermSecret() => Delete(_permSecretPath);

        private static byte[] Read(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new SecretException("Cannot read secret file " + path, e);
            }
        }

        private static void Write(string path, byte[] data)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, data);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new SecretException("Cannot write secret file " + path, e);
            }
        }

        private static void Delete(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new RemoveFileSecretException("Cannot remove secret file " + path, e);
            }
        }
    }
}
