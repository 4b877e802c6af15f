using System;
using System.Security.Cryptography;
using System.Text;

namespace VideoOS.Common.Integration
{
    /// <summary>Turns a secret into text that only this machine can read back.</summary>
    public interface IProtectionProvider
    {
        string Encode(string plainText);
    }

    /// <summary>Protects a secret with the Windows data protection API for the local machine; the result is Base64.</summary>
    public class DPAPIProtectionProvider : IProtectionProvider
    {
        public string Encode(string plainText)
        {
            if (plainText == null)
                throw new ArgumentNullException(nameof(plainText));
            byte[] protectedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.LocalMachine);
            return Convert.ToBase64String(protectedBytes);
        }
    }
}
