using System;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.IM.Server.Registrars.Loggers;
using VideoOS.IM.Server.Service.WindowsRegistries;
using VideoOS.Server.Admin.Utilities;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.IM.Server.Registrars
{
    /// <summary>
    /// Update service registration to ensure that the URI have the correct scheme (HTTP/HTTPS)
    /// </summary>
    public sealed class IncidentManagerServiceRegistrationUpdateRegistrar : ServerRegisterServiceBase
    {
        /// <summary>
        /// This service type selects which service registration is updated.
        /// </summary>
        private static readonly Guid ServiceType = ServiceTypes.ServiceType_IncidentManagerService;
        private const string IncidentManagerAppPoolName = "VideoOS IM AppPool";

        /// <summary>
        /// Default ctor that will be used.
        /// </summary>
        /// <remarks>Needed by resource loader</remarks>
        public IncidentManagerServiceRegistrationUpdateRegistrar() : base(
            new ServiceRegistrationFactory(),
            new DnsService(),
            null,
            IncidentManagerAppPoolName,
            ServiceType,
            false)
        {
        }

        public IncidentManagerServiceRegistrationUpdateRegistrar(IWinRegistryService winRegistryService, IDnsService dnsService
            , IServiceRegistrationFactory serviceRegistrationFactory)
            : base(serviceRegistrationFactory, dnsService, null, IncidentManagerAppPoolName, ServiceType, false)
        {
        }

        /// <summary>
        /// Create new address uri for Incident Manager Server based on site binding in IIS
        /// </summary>
        /// <param name="currentUri">Current address uri for Incident Manager Server</param>
        /// <param name="isSecure">Is secure</param>
        /// <returns>New address uri for Incident Manager Server</returns>
        protected override Uri UpdateUri(Uri currentUri, bool isSecure)
        {
            var registryDataCollection = new RegistryService();
            var websiteId = IisHelper.GetConfiguredWebsiteId(registryDataCollection);
            var iisHelper = new IisHelper(new LogComponentWrapper(Logger));
            // The port follows the requested scheme. For example, with a site bound to 80 and 443,
            // isSecure true gives 443 and false gives 80.
            var websitePort = isSecure ? iisHelper.GetHttpsPort(websiteId) : iisHelper.GetHttpPort(websiteId);

            var uriBuilder = new UriBuilder(base.UpdateUri(currentUri, isSecure))
            {
                Scheme = isSecure ? Uri.UriSchemeHttps : Uri.UriSchemeHttp,
                Port = websitePort
            };
            return uriBuilder.Uri;
        }
    }
}
