using System;
using System.Security.Cryptography;
using System.Text;

namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>
    /// Protects passwords handed between installer pages and tasks (e.g. ENCRYPTEDPASSWORD): Windows data protection
    /// of the UTF-8 text, as base64; machine scope when localMachine is set, so a task of another user can read it.
    /// </summary>
    public static class EncryptHelper
    {
        public static string EncryptPassword(string password, bool localMachine)
        {
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password ?? string.Empty), null, Scope(localMachine));
            return Convert.ToBase64String(data);
        }

        public static string DecryptPassword(string encryptedPassword, bool localMachine)
        {
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedPassword ?? string.Empty), null, Scope(localMachine));
            return Encoding.UTF8.GetString(data);
        }

        private static DataProtectionScope Scope(bool localMachine) => localMachine ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser;
    }
}
