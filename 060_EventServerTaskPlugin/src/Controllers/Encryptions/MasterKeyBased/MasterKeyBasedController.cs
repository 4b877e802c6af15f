/*
 * Wraps EventServerEncryptionSymmetric as the new-format IEncryptionController; Encrypt and
 * Decrypt pass straight through to it.
 */
using System;
using System.Security.Cryptography;
using EventServerTaskPlugin.Annotations;
using VideoOS.EventServer.Cryptography;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin.Controllers.Encryptions.MasterKeyBased
{
    /// <summary>The current storage of access-control passwords: the event server's symmetric encryption under the master key.</summary>
    internal sealed class MasterKeyBasedController : IEncryptionController
    {
        [NotNull] private readonly EventServerEncryptionSymmetric _encryption;

        public MasterKeyBasedController([NotNull] EventServerEncryptionSymmetric encryption)
        {
            _encryption = encryption.NullCheck(nameof(encryption));
        }

        public string Decrypt(string encryptedContent) => _encryption.Decrypt(encryptedContent);

        public string Encrypt(string unencryptedContent) => _encryption.Encrypt(unencryptedContent);

        /// <summary>
        /// Tests by decrypting and discarding the text. Only FormatException and
        /// CryptographicException count as "cannot decrypt"; any other exception reaches the
        /// caller, and a value that passes is decrypted a second time when the caller then calls
        /// Decrypt.
        /// </summary>
        public bool CanDecrypt(string encryptedContent)
        {
            try
            {
                _encryption.Decrypt(encryptedContent);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                return false;
            }
        }
    }
}
