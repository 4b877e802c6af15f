// Stand-in for the server configurator's registrar framework (as Registrars.cs): the identity-provider registration
// helpers its client registrars share: calls retried while the identity server can't be reached, and an error turned
// into the status the host shows.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using VideoOS.IdentityServer.Common.Exceptions;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.CertificateRegistration.Common
{
    /// <summary>A registration could not be read, made or written.</summary>
    public class RegistrationFailedException : Exception
    {
        public RegistrationFailedException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public abstract partial class ClientEndpointRegistrarBase
    {
        /// <summary>How many times a registration call is made at most.</summary>
        public const int RegistrationAttempts = 3;

        public static TimeSpan RegistrationRetryDelay { get; set; } = TimeSpan.FromSeconds(2);

        /// <summary>Calls the identity server; a connection failure is retried, up to RegistrationAttempts calls.</summary>
        public static T RegisterClientWithRetry<T>(Func<T> call, ILogger logger)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return call();
                }
                catch (HttpRequestException ex) when (attempt < RegistrationAttempts)
                {
                    logger?.LogWarning($"Registration attempt {attempt} failed, trying again: {ex.Message}");
                    Thread.Sleep(RegistrationRetryDelay);
                }
            }
        }

        /// <summary>The status for an error of a registration; resolved tells whether the error is one of the known kinds.</summary>
        public static (Status, string) ResolveException(Exception ex, ref bool resolved)
        {
            resolved = true;
            switch (ex)
            {
                case UnauthorizedException _:
                    return (Status.ErrorStatus(StatusCode.UsernameOrPasswordIncorrect), "The identity server refused the registration: " + ex.Message);
                case HttpRequestException _:
                case WebException _:
                    return (Status.ErrorStatus(StatusCode.ConnectionFailure), "The identity server could not be reached: " + ex.Message);
                case IOException _:
                case UnauthorizedAccessException _:
                    return (Status.ErrorStatus(StatusCode.FilesAccessError), "A configuration file could not be accessed: " + ex.Message);
                case RegistrationFailedException _:
                case IdpException _:
                    return (Status.ErrorStatus(StatusCode.OperationError), ex.Message);
                default:
                    resolved = false;
                    return (Status.ErrorStatus(StatusCode.UnexpectedError), ex.ToString());
            }
        }
    }
}
