/*
 * Declares string encryption and decryption, plus CanDecrypt, which lets callers test the input
 * first. The arguments and the results of Encrypt and Decrypt are annotated non-null.
 */
using EventServerTaskPlugin.Annotations;

namespace EventServerTaskPlugin.Controllers.Encryptions
{
    internal interface IEncryptionController
    {
        [NotNull]
        string Decrypt([NotNull] string encryptedContent);

        [NotNull]
        string Encrypt([NotNull] string unencryptedContent);

        bool CanDecrypt([NotNull] string encryptedContent);
    }
}
