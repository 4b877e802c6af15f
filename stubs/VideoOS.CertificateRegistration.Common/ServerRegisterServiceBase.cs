// Stand-in for the server configurator's registrar framework: the base class of the registrars that update a server's
// registration with the management server (scheme, host and port of its addresses). The registration itself goes
// through the service-registration client (stubs/VideoOS.WebService.Common); the plug-ins' overrides pick the address.
using System;
using System.Linq;
using System.Net;
using VideoOS.Common.EnvironmentServices;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.WebService.Common.ServiceRegistrationService;

namespace VideoOS.CertificateRegistration.Common
{
    public interface IServiceRegistrationFactory
    {
        IServiceRegistration Create(Uri managementServerAddress, NetworkCredential credential);
    }

    public class ServiceRegistrationFactory : IServiceRegistrationFactory
    {
        public IServiceRegistration Create(Uri managementServerAddress, NetworkCredential credential) => new ServiceRegistrationClient(managementServerAddress);
    }

    public abstract class ServerRegisterServiceBase : WindowsServiceConfiguratorBase, IRegisterService, IServerCleanup
    {
        private readonly IServiceRegistrationFactory _serviceRegistrationFactory;
        private readonly IDnsService _dnsService;

        protected ServerRegisterServiceBase(IServiceRegistrationFactory serviceRegistrationFactory, IDnsService dnsService, string serviceName,
            string registeredServiceName, Guid serviceType, bool handleServiceStartStop)
            : base(handleServiceStartStop ? serviceName : null, TimeSpan.FromMinutes(3), new ServiceControllerFactory())
        {
            _serviceRegistrationFactory = serviceRegistrationFactory ?? throw new ArgumentNullException(nameof(serviceRegistrationFactory));
            _dnsService = dnsService ?? throw new ArgumentNullException(nameof(dnsService));
            RegisteredServiceName = registeredServiceName;
            ServiceType = serviceType;
        }

        protected string RegisteredServiceName { get; }
        protected Guid ServiceType { get; }

        public Status PreRegisterService() => PreExecute();
        public Status PostRegisterService() => PostExecute();

        public Status RegisterThisService(Uri serverToRegisterTo, bool isSecure, Credential credentials)
        {
            if (serverToRegisterTo == null)
                throw new ArgumentNullException(nameof(serverToRegisterTo));
            try
            {
                var unsecure = new UriBuilder(serverToRegisterTo) { Scheme = Uri.UriSchemeHttp, Port = serverToRegisterTo.IsDefaultPort ? -1 : serverToRegisterTo.Port }.Uri;
                return LoggedIfSuccessOrWarning(Execute(serverToRegisterTo, unsecure, null, isSecure, credentials?.ToNetworkCredential()), nameof(RegisterThisService));
            }
            catch (Exception ex)
            {
                return LoggedErrorStatus(ex, StatusCode.UnexpectedError, null, nameof(RegisterThisService));
            }
        }

        /// <summary>Rewrites the addresses of this server's registration through <see cref="UpdateUri"/> and registers them again.</summary>
        protected virtual Status Execute(Uri serverToRegisterTo, Uri unsecureServerToRegisterTo, Uri identityProvider, bool isSecure, NetworkCredential networkCredential)
        {
            using (var client = _serviceRegistrationFactory.Create(serverToRegisterTo, networkCredential))
            {
                var info = GetServiceInfo(client);
                if (info == null)
                    return Status.ErrorStatus(StatusCode.Warning, $"\"{RegisteredServiceName}\" is not registered at {serverToRegisterTo}");
                var uris = (info.uri ?? new string[0]).Select(u => UpdateUri(new Uri(u), isSecure).ToString()).ToArray();
                if (!client.RegisterService(info.type, info.instance, uris, info.name, info.description, info.customData))
                    return Status.ErrorStatus(StatusCode.OperationError, $"\"{RegisteredServiceName}\" could not be registered");
                Logger?.LogInfo($"\"{RegisteredServiceName}\" registered with {string.Join(", ", uris)}");
                return Status.SuccessStatus();
            }
        }

        /// <summary>This server's registration: the one of its service type on this host.</summary>
        protected virtual ServiceInfo GetServiceInfo(IServiceRegistration serviceRegistrationServiceClient)
        {
            var hostName = _dnsService.GetHostName();
            var ofType = serviceRegistrationServiceClient.GetServices().Where(s => s.type == ServiceType).ToList();
            return ofType.FirstOrDefault(s => (s.uri ?? new string[0]).Any(u => IsThisHost(new Uri(u).Host, hostName))) ?? (ofType.Count == 1 ? ofType[0] : null);
        }

        /// <summary>The address on this host (its DNS name), with the path kept.</summary>
        protected virtual Uri UpdateUri(Uri currentUri, bool isSecure)
        {
            return new UriBuilder(currentUri) { Host = _dnsService.GetHostEntry(_dnsService.GetHostName()).HostName }.Uri;
        }

        private static bool IsThisHost(string host, string hostName) =>
            string.Equals(host.Split('.')[0], hostName.Split('.')[0], StringComparison.OrdinalIgnoreCase) || host == "localhost" || host == "127.0.0.1";

        public Status CleanUp() => Status.SuccessStatus();
    }
}
