using System;
using static System.FormattableString;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.EventServer.Utils;
using VideoOS.EventServer.Util.Resources;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.EventServer.Registrars
{
    /// <summary>
    /// Class that notifies the Managment Server that the Event Server has been moved and has gotten a new management server address.
    /// </summary>
    public class EventServerSetManagementServerAddressRegistrar : SetManagementServerRegistrarBase
    {
        private readonly IRegistryTools _registryTools;

        /// <summary> Initialization </summary>
        public EventServerSetManagementServerAddressRegistrar()
            : this(OemResources.EventServerServiceName,
                new TimeSpan(0, 3, 0),
                new RegistryTools(),
                new ServiceControllerFactory(),
                new WebRequestFactory())
        {
        }

        public EventServerSetManagementServerAddressRegistrar(
            string serviceName,
            TimeSpan timeout,
            IRegistryTools registryTools,
            IServiceControllerFactory serviceControllerFactory,
            IWebRequestFactory webRequestFactory)
            : base(serviceName, timeout, serviceControllerFactory, webRequestFactory)
        {
            _registryTools = registryTools;
        }

        /// <summary> Execution of the "event swap" </summary>
        protected override Status Execute(Uri newManagementServerAddress)
        {
            // Inform the Event Server service that it needs to re-read it's configuration
            if (!_registryTools.WriteRegistryValue("ManagementServerAddress",
                newManagementServerAddress?.AbsoluteUri))
            {
                string error = "An error occurred while writing to the registry.";
                // The registry method name is given as the log source, so the log points at the
                // failing write.
                return LoggedStatus(Status.ErrorStatus(), error, nameof(_registryTools.WriteRegistryValue));
            }
            return LoggedStatus(Status.ErrorStatus(StatusCode.Ok),
                Invariant($"Registry successfully updated"),
                nameof(Execute));
        }
    }
}
