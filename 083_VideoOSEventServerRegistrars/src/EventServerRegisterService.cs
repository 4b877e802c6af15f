/*
 * Registers the Event Server with the Management Server as an "Event Server" entry of the event
 * server service type, using injectable registration and DNS services. When the base class
 * rebuilds the service address, the override sets the scheme to match the secure flag.
 */
using System;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.EventServer.Util.Resources;

namespace VideoOS.EventServer.Registrars
{
    /// <summary>
    /// Class that provides the implementation for updating server registration. 
    /// </summary>
    public class EventServerRegisterService : ServerRegisterServiceBase
    {
        /// <summary> Initialization</summary>
        public EventServerRegisterService()
            : this(new ServiceRegistrationFactory(), new DnsService(), serviceName: null)
        {
        }

        public EventServerRegisterService(IServiceRegistrationFactory serviceRegistrationServiceFactory,
            IDnsService dnsService,
            string serviceName)
            : base(serviceRegistrationServiceFactory, dnsService, serviceName, "Event Server",
                ServiceTypes.ServiceType_EventServerService, false)
        {
        }

        /// <summary> Update the URI with a new schema. </summary>
        protected override Uri UpdateUri(Uri currentUri, bool isSecure)
        {
            UriBuilder uriBuilder = new UriBuilder(base.UpdateUri(currentUri, isSecure))
            {
                Scheme = isSecure ? Uri.UriSchemeHttps : Uri.UriSchemeHttp
            };
            return uriBuilder.Uri;
        }
    }
}
