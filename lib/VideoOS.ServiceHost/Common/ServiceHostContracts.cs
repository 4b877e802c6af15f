using System;

namespace VideoOS.ServiceHost.Common
{
    /// <summary>The service host's log, as a server's settings classes and installer wrappers write to it.</summary>
    public interface ICommunicationServiceHostLog
    {
        void Debug(string service, string format);

        void Info(object service, string message);

        void Error(object service, string message, Exception error);
    }

    /// <summary>The web-service endpoint settings the service host opens its endpoints with.</summary>
    public interface IWebServiceSettings
    {
        int WebServicePort { get; }

        int ConcurrentConnections { get; }

        int ReceiveTimeout { get; }
    }

    /// <summary>Whether the server runs its endpoints with a certificate.</summary>
    public interface ICertificateRepository
    {
        bool HasCertificate { get; }

        bool HasServerCertificate { get; }
    }
}
