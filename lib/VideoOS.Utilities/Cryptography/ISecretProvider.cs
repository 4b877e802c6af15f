using System.Security.AccessControl;

namespace VideoOS.Utilities.Cryptography
{
    /// <summary>
    /// Stores a secret in two forms: a temporary one as handed over by the registration, and a
    /// permanent one protected for the user that runs the service. Read methods return null when
    /// the form is not stored.
    /// </summary>
    public interface ISecretProvider
    {
        byte[] ReadTempSecret();
        void WriteTempSecret(byte[] secret, FileSystemAccessRule accessRule);
        void DeleteTempSecret();

        byte[] ReadPermSecret();
        void WritePermSecret(byte[] protectedSecret);
        void DeletePermSecret();
    }
}
