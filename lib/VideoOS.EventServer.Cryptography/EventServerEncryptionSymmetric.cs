using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace VideoOS.EventServer.Cryptography
{
    /// <summary>
    /// The event server's symmetric encryption of stored texts with a key given as Base64:
    /// AES-CBC with a fresh IV per text; the result is Base64 of IV then cipher text.
    /// </summary>
    public class EventServerEncryptionSymmetric
    {
        private readonly byte[] _key;

        public EventServerEncryptionSymmetric(string base64Key)
        {
            _key = Convert.FromBase64String(base64Key ?? throw new ArgumentNullException(nameof(base64Key)));
        }

        public string Encrypt(string plainText)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                using (var encryptor = aes.CreateEncryptor())
                    return Convert.ToBase64String(aes.IV.Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
            }
        }

        /// <summary>Text that is no Base64 or was not made with this key throws FormatException or CryptographicException.</summary>
        public string Decrypt(string encryptedText)
        {
            byte[] data = Convert.FromBase64String(encryptedText);
            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                aes.IV = data.Take(16).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
            }
        }
    }
}
