// Stand-in for the server configurator's registrar contract (the host program that loads and runs the
// certificate and registration plug-ins of each server). Only the types the plug-ins use: the status they
// return, the logger the host hands them, the credentials and the interfaces the host calls.
using System;
using System.Net;

namespace VideoOS.ServerConfigurator.CertificateRegistration
{
    public enum StatusCode
    {
        None = 0,
        NoError = 0,
        Ok = 0,
        Success = 0,
        Successful = 0,
        Warning,
        Error,
        DefaultError,
        UnknownError,
        UnexpectedError,
        OperationError,
        ScriptFailed,
        FilesAccessError,
        ConnectionFailure,
        UsernameOrPasswordIncorrect,
    }

    public static class StatusCodeExtensions
    {
        /// <summary>Success and the no-error codes (they share one value).</summary>
        public static bool IsSuccess(this StatusCode statusCode) => statusCode == StatusCode.Success;
    }

    /// <summary>The result a registrar step hands back to the host.</summary>
    public class Status
    {
        public Status(StatusCode statusCode, string message = null)
        {
            StatusCode = statusCode;
            Message = message;
        }

        public StatusCode StatusCode { get; }
        public string Message { get; }

        public static Status SuccessStatus(string message = null) => new Status(StatusCode.Success, message);
        public static Status ErrorStatus(StatusCode statusCode = StatusCode.DefaultError, string message = null) => new Status(statusCode, message);

        public override string ToString() => Message == null ? StatusCode.ToString() : StatusCode + ": " + Message;
    }

    /// <summary>The host's log, handed to each registrar in Initialize.</summary>
    public interface ILogger
    {
        void LogDebug(string message);
        void LogInfo(string message);
        void LogWarning(string message);
        void LogError(string message);
    }

    /// <summary>User name and password the host asked the user for.</summary>
    public class Credential
    {
        public Credential(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }
        public string Password { get; }

        public NetworkCredential ToNetworkCredential() => new NetworkCredential(UserName, Password);

        public static explicit operator NetworkCredential(Credential credential) => credential?.ToNetworkCredential();
    }

    /// <summary>Registers the server's own service with the management server.</summary>
    public interface IRegisterService
    {
        Status Initialize(ILogger logger);
        Status PreRegisterService();
        Status RegisterThisService(Uri serverToRegisterTo, bool isSecure, Credential credentials);
        Status PostRegisterService();
    }

    public interface IServerCleanup
    {
        Status CleanUp();
    }

    /// <summary>Registers a client of the identity provider.</summary>
    public interface IClientRegistrationV2
    {
        Status Initialize(ILogger logger);
        Status PreRegisterClient();
        Status RegisterClient(Credential identityServerCredentials, Uri clientRegistrationService);
        Status PostRegisterClient();
    }

    public interface IClientCleanup
    {
        Status CleanUp();
    }

    /// <summary>Applies the system configuration after a host name or address change.</summary>
    public interface ISystemConfiguration
    {
        Status Initialize(ILogger logger);
        Status PreConfigureSystem();
        Status ConfigureSystem(string oldHostName, Uri configurationAddress, Uri communicationAddress, Uri authorizationServer, Credential credentials);
        Status PostConfigureSystem();
    }

    public interface ISystemConfigurationCleanUp
    {
        Status CleanUp();
    }

    /// <summary>Turns encryption of the server's endpoint on or off with a certificate.</summary>
    public interface IServerEndpointRegistration
    {
        Status Initialize(ILogger logger);
        Status PreExecute();
        Status RegisterEndpoint(bool encryptionEnabled, string thumbprint);
        Status PostExecute();
    }

    public interface IServerEndpointCleanup
    {
        Status CleanUp();
    }

    /// <summary>Points the server at a new management server address.</summary>
    public interface ISetManagementServer
    {
        Status Initialize(ILogger logger);
        Status PreExecute();
        Status SetManagementServer(Uri newManagementServerAddress);
        Status PostExecute();
    }
}
