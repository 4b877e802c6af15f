using System;

namespace VideoOS.Utilities.Cryptography
{
    /// <summary>
    /// A stored secret could not be read, protected or written.
    /// </summary>
    public class SecretException : Exception
    {
        public SecretException(string message) : base(message)
        {
        }

        public SecretException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A secret file could not be deleted.
    /// </summary>
    public class RemoveFileSecretException : SecretException
    {
        public RemoveFileSecretException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
