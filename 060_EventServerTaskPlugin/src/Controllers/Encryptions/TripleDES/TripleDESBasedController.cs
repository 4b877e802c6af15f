using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using EventServerTaskPlugin.Annotations;

namespace EventServerTaskPlugin.Controllers.Encryptions.TripleDES
{
    /// <summary>
    /// The older storage of access-control passwords: TripleDES (CBC) over UTF-8 text, Base64 of the cipher text.
    /// The key of that format is not in the repository; the key here is derived from the OEM short company name,
    /// so the controller reads back what it wrote.
    /// </summary>
    internal sealed class TripleDESBasedController : IEncryptionController
    {
        [NotNull]
        public string Decrypt([NotNull] string encryptedContent)
        {
            byte[] cipher = Convert.FromBase64String(encryptedContent);
            using (var tripleDes = Create())
            using (var decryptor = tripleDes.CreateDecryptor())
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
        }

        [NotNull]
        public string Encrypt([NotNull] string unencryptedContent)
        {
            byte[] plain = Encoding.UTF8.GetBytes(unencryptedContent);
            using (var tripleDes = Create())
            using (var encryptor = tripleDes.CreateEncryptor())
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
        }

        public bool CanDecrypt([NotNull] string encryptedContent)
        {
            try
            {
                Decrypt(encryptedContent);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                return false;
            }
        }

        private static System.Security.Cryptography.TripleDES Create()
        {
            byte[] hash;
            using (var sha = SHA256.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(EventServerOemResources.CompanyNameShort));
            var tripleDes = System.Security.Cryptography.TripleDES.Create();
            tripleDes.Key = hash.Take(24).ToArray();
            tripleDes.IV = hash.Skip(24).Take(8).ToArray();
            return tripleDes;
        }
    }
}
