/*
 * Registers the Report Server as a report service through the shared base class, changing only how
 * its advertised URI is built. The parameterless constructor supplies a standard registration
 * factory, a DNS service and the server's service name. UpdateUri takes the base class's URI and
 * replaces its scheme and port with those of the IIS website configured for this server.
 */
using Server.UACParts;
using System;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Server.Admin;
using VideoOS.Server.Admin.Utilities;

namespace VideoOS.Server.CertificateRegistration
{
    public class ReportServerRegisterService : ServerRegisterServiceBase
    {
        public ReportServerRegisterService()
            : this(new ServiceRegistrationFactory(), new DnsService(), OemResources.Instance.Server.ServiceName)
        {
        }

        public ReportServerRegisterService(IServiceRegistrationFactory serviceRegistrationServiceFactory, IDnsService dnsService, string serviceName)
            : base(serviceRegistrationServiceFactory, dnsService, serviceName, "Report Server", ServiceTypes.ServiceType_ReportService, false)
        {
        }
        protected override Uri UpdateUri(Uri currentUri, bool isSecure)
        {
            // The website id is read from the registry, then the port is taken from that site's
            // binding for the requested scheme.
            var iisId = IisHelper.GetConfiguredWebsiteId(new RegistryService());
            var iishelper = new IisHelper(new IisHelperLogWrapper(Logger));
            var port = isSecure ? iishelper.GetHttpsPort(iisId) : iishelper.GetHttpPort(iisId);

            var builder = new UriBuilder(base.UpdateUri(currentUri, isSecure))
            {
                Scheme = isSecure ? Uri.UriSchemeHttps : Uri.UriSchemeHttp,
                Port = port
            };
            return builder.Uri;
        }
    }
}
