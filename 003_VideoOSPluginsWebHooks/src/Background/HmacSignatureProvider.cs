/*
 * Signs a payload with HMAC-SHA256 keyed by the UTF-8 bytes of the key, returning "sha256=" plus
 * the Base64 digest.
 */
using System.Security.Cryptography;
using System.Text;

namespace VideoOS.Plugins.WebHooks.Background
{
    internal sealed class HmacSignatureProvider : ISignatureProvider
    {
        public string GetSignature(string value, string encryptionKey)
        {
            HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(encryptionKey));
            return "sha256=" + System.Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(value)));
        }
    }
}
