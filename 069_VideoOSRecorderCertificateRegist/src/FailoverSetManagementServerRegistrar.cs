/*
 * Points the Failover server at a newly registered management server by writing the new address's
 * host name, and for plain http also its port, into the Failover config file. The default
 * constructor wires in the Failover service name and resources, a three-minute timeout, and real
 * file, service-controller and web-request factories. The second constructor lets each of these be
 * injected and passes the timeout and factories on to the base registrar.
 */
using System;
using Failover.UACParts;
using Recorder.UACParts;
using System.ServiceProcess;
using VideoOS.CertificateRegistration.Common;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.Common.Integration.Oem;
using static System.FormattableString;

namespace VideoOS.Recorder.CertificateRegistration
{
    /// <summary>
    /// Update the Management server address information when registering new management server.
    /// </summary>
    public class FailoverSetManagementServerRegistrar : SetManagementServerRegistrarBase
    {
        private readonly IFileService _fileService;
        private readonly IFailoverServerResources _oemFailoverResources;

        public FailoverSetManagementServerRegistrar()
            : this(
                Common.Integration.OemResources.Instance.FailoverServer.ServiceName,
                Common.Integration.OemResources.Instance.FailoverServer,
                new TimeSpan(0, 3, 0), 
                new FileService(), 
                new ServiceControllerFactory(), 
                new WebRequestFactory())
        { }

        /// <summary>
        /// The file service and resources are stored without null checks and are used only when
        /// Execute builds the config settings.
        /// </summary>
        public FailoverSetManagementServerRegistrar(string serviceName, IFailoverServerResources oemFailoverResources, TimeSpan timeout, IFileService fileService, IServiceControllerFactory serviceControllerFactory, IWebRequestFactory webRequestFactory)
            : base(serviceName, timeout, serviceControllerFactory, webRequestFactory)
        {
            _fileService = fileService;
            _oemFailoverResources = oemFailoverResources;
        }

        /// <summary>
        /// Update the Management server address information in the respective failoverservice config files.
        /// </summary>
        protected override Status Execute(Uri newManagementServerAddress)
        {
            if (newManagementServerAddress is null)
            {
                throw new ArgumentNullException(nameof(newManagementServerAddress));
            }

            Logger?.LogInfo(Invariant($"Updating Server address, setting server host name to: {newManagementServerAddress.Host}. "));
            var failoverConfigSettings = new FailoverConfigSettings(_fileService, _oemFailoverResources)
            {
                ServerHostName = newManagementServerAddress.Host,
            };
            if (newManagementServerAddress.Scheme == Uri.UriSchemeHttp)
            {
                failoverConfigSettings.ServerPort = newManagementServerAddress.Port;
            }

            // A save that throws XmlException returns a logged FilesAccessError and skips the
            // success log; other exceptions propagate.
            try
            {
                failoverConfigSettings.SaveSettings();
            }
            catch (System.Xml.XmlException)
            {
                const string errorMessage = "An error occurred while saving the settings in config file.";
                return LoggedStatus(Status.ErrorStatus(StatusCode.FilesAccessError), errorMessage, nameof(FailoverConfigSettings));
            }

            Logger?.LogInfo(Invariant($"New hostname successfully updated in FailoverConfig to: {failoverConfigSettings.ServerHostName}. "));

            return Status.SuccessStatus();
        }
    }
}
