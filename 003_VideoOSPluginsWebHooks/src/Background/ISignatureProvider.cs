/*
 * Computes a signature string for a value using a given key.
 */
namespace VideoOS.Plugins.WebHooks.Background
{
  interface ISignatureProvider
  {
    string GetSignature(string value, string encryptionKey);
  }
}
