using System;

namespace VideoOS.IdentityServer.Common.Exceptions
{
    /// <summary>The identity server answered, but its token could not be read.</summary>
    public class IdentityServerTokenException : Exception
    {
        public IdentityServerTokenException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    /// <summary>The identity server refused the client's credentials or secret.</summary>
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException(string message) : base(message)
        {
        }
    }

    /// <summary>The identity server answered with an HTTP status that is neither success nor a refusal of the client.</summary>
    public class IdpException : Exception
    {
        public IdpException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    /// <summary>No secret is stored for the client.</summary>
    public class SecretNotFoundException : Exception
    {
        public SecretNotFoundException(string message) : base(message)
        {
        }
    }
}
