using System;
using static System.FormattableString;
using System.Globalization;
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
    public class EventServerSetManagementServerRegistrar : SetManagementServerRegistrarBase
    {
        private readonly IRegistryTools _registryTools;

        /// <summary> Initialization </summary>
        public EventServerSetManagementServerRegistrar()
            : this(OemResources.EventServerServiceName,
                new TimeSpan(0, 3, 0),
                new RegistryTools(),
                new ServiceControllerFactory(),
                new WebRequestFactory())
        {
        }

        public EventServerSetManagementServerRegistrar(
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
            if (!(_registryTools.WriteRegistryValue("StatusServerAddress",
                    newManagementServerAddress?.Host) &
                _registryTools.WriteRegistryValue("StatusServerPort",
                    newManagementServerAddress?.Port.ToString(CultureInfo.InvariantCulture))))
            {
                string error = "An error occurred while writing to the registry.";
                return LoggedStatus(Status.ErrorStatus(), error, nameof(_registryTools.WriteRegistryValue));
            }
            return LoggedStatus(Status.ErrorStatus(StatusCode.Ok),
                Invariant($"Registry successfully updated"),
                nameof(Execute));
        }
    }
}
