// Stand-in for the management server's service-registration service client as the ASMX front end (074) calls it: the
// same registrations as ServiceRegistrationClient (kept for the server's address under ProgramData\VideoOS\ServiceRegistration),
// with the calls that enable services, keep their endpoint definitions and their custom data.
using System;
using System.Linq;

namespace VideoOS.WebService.Common.ServiceRegistrationService
{
    public interface IServiceRegistrationServiceProxy : IServiceRegistration, IAdditionalMessageHeaders
    {
        bool RegisterServiceWithEndpoints(Guid type, Guid instance, string[] uri, string name, string description, string customData, string endpointDefinition);
        void EnableService(Guid instance, bool enabled);
        ServiceInfo[] GetServicesIncludingDisabled();
        bool SetServiceData(Guid instance, string customData);
        string GetServiceData(Guid instance);
    }

    public class ServiceRegistrationServiceProxy : ServiceRegistrationClient, IServiceRegistrationServiceProxy
    {
        private readonly AdditionalMessageHeaders _headers = new AdditionalMessageHeaders();

        private ServiceRegistrationServiceProxy(Uri serverAddress) : base(serverAddress)
        {
        }

        /// <summary>The registrations of the management server on the given host and port.</summary>
        public static IServiceRegistrationServiceProxy CreateNew(string host, int port, IWebServiceManagerExceptionHandler exceptionHandler) =>
            new ServiceRegistrationServiceProxy(new UriBuilder(Uri.UriSchemeHttp, host, port).Uri);

        public void AddMessageHeader(string headerNamespace, string name, string value) => _headers.AddMessageHeader(headerNamespace, name, value);

        public bool RegisterServiceWithEndpoints(Guid type, Guid instance, string[] uri, string name, string description, string customData, string endpointDefinition)
        {
            var services = Load().Where(s => s.instance != instance).ToList();
            services.Add(new ServiceInfo { type = type, instance = instance, uri = uri, name = name, description = description, customData = customData, endpointDefinition = endpointDefinition });
            Save(services);
            return true;
        }

        /// <summary>An unknown instance is left as it is.</summary>
        public void EnableService(Guid instance, bool enabled)
        {
            var services = Load();
            services.Where(s => s.instance == instance).ToList().ForEach(s => s.enabled = enabled);
            Save(services);
        }

        public ServiceInfo[] GetServicesIncludingDisabled() => Load().ToArray();

        /// <summary>False when no service has the instance id.</summary>
        public bool SetServiceData(Guid instance, string customData)
        {
            var services = Load();
            var service = services.FirstOrDefault(s => s.instance == instance);
            if (service == null)
                return false;
            service.customData = customData;
            Save(services);
            return true;
        }

        /// <summary>Null when no service has the instance id.</summary>
        public string GetServiceData(Guid instance) => Load().FirstOrDefault(s => s.instance == instance)?.customData;
    }
}
