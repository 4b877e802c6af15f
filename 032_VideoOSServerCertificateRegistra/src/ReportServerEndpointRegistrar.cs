/*
 * Endpoint registrar for the report web server in which every overridden step succeeds without
 * doing anything, so the shared base flow runs with no report-specific configuration change. The
 * parameterless constructor takes the service name from the report web server's application name.
 */
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Common.Integration;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Utilities;

namespace VideoOS.Server.CertificateRegistration
{
    public class ReportServerEndpointRegistrar : ServerEndpointRegistrarBase
    {
        public ReportServerEndpointRegistrar()
            : this(OemResources.Instance.ReportWebServer.ApplicationName)
        {
        }

        public ReportServerEndpointRegistrar(string serviceName)
            : base(serviceName)
        {
        }

        protected override Status ModifyConfiguration(bool encryptionEnabled, string thumbprint)
        {
          return Status.SuccessStatus();
        }

        public override Status PreExecute()
        {
            return Status.SuccessStatus();
        }

        public override Status PostExecute()
        {
           return Status.SuccessStatus();
        }
    }

}
