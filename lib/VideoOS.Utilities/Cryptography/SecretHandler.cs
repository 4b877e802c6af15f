using System;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Text;

namespace VideoOS.Utilities.Cryptography
{
    public interface ISecretHandler : IDisposable
    {
        bool SecretExists();
        void EnsureUserEncryptedSecret();
        char[] ReadSecret();
        void WriteSecret(byte[] secret, FileSystemAccessRule accessRule);
    }

    /// <summary>
    /// Hands a secret from the registration to the service that uses it. The registration writes
    /// it in plain form with WriteSecret; the service then calls EnsureUserEncryptedSecret, which
    /// protects it for the service's own user (ProtectedData, current user scope), stores it as the
    /// permanent secret and removes the plain one. ReadSecret gives the secret as UTF-8 characters.
    /// </summary>
    public class SecretHandler : ISecretHandler
    {
        private readonly ISecretProvider _provider;

        public SecretHandler(ISecretProvider provider)
        {
            _provider = provider ?? throw new ArgumentNullException(nameof(provider));
        }

        public bool SecretExists()
        {
            return _provider.ReadPermSecret() != null || _provider.ReadTempSecret() != null;
        }

        public void WriteSecret(byte[] secret, FileSystemAccessRule accessRule)
        {
            if (secret == null)
                throw new ArgumentNullException(nameof(secret));
            _provider.WriteTempSecret(secret, accessRule);
        }

        /// <summary>
        /// Does nothing when no plain secret is waiting.
        /// </summary>
        public void EnsureUserEncryptedSecret()
        {
            byte[] plain = _provider.ReadTempSecret();
            if (plain == null)
                return;
            try
            {
                _provider.WritePermSecret(ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser));
            }
            catch (Exception e) when (e is CryptographicException || e is PlatformNotSupportedException)
            {
                throw new SecretException("Cannot protect the secret", e);
            }
            finally
            {
                Array.Clear(plain, 0, plain.Length);
            }
            _provider.DeleteTempSecret();
        }

        /// <summary>
        /// The protected secret where one is stored, else the plain one still waiting.
        /// </summary>
        public char[] ReadSecret()
        {
            byte[] secret;
            byte[] stored = _provider.ReadPermSecret();
            if (stored != null)
            {
                try
                {
                    secret = ProtectedData.Unprotect(stored, null, DataProtectionScope.CurrentUser);
                }
                catch (Exception e) when (e is CryptographicException || e is PlatformNotSupportedException)
                {
                    throw new SecretException("Cannot unprotect the secret", e);
                }
            }
            else
            {
                secret = _provider.ReadTempSecret() ?? throw new SecretException("No secret is stored");
            }
            char[] chars = Encoding.UTF8.GetChars(secret);
            Array.Clear(secret, 0, secret.Length);
            return chars;
        }

        public void Dispose()
        {
        }
    }
}
