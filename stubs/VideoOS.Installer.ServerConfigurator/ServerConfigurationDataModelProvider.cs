// Stand-in for the installer framework's server-configurator data model (VideoOS.Installer.ServerConfigurator): the
// certificate / registration model the installer tasks use. The real host runs each endpoint's registrar; this
// stand-in keeps the endpoints in memory (location set, installed, removed) and answers whether each step's
// preconditions hold: an endpoint must have its install location before certificates are applied or it is configured.
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Installer.Common;
using VideoOS.ServerConfigurator.Interfaces;

namespace VideoOS.Installer.ServerConfigurator
{
    public sealed class ServerConfigurationDataModelProvider
    {
        public static ServerConfigurationDataModelProvider Instance { get; } = new ServerConfigurationDataModelProvider();

        public CertificateCmdModel CertificateCmdModel { get; } = new CertificateCmdModel();

        public CertificateQueryModel CertificateQueryModel { get; } = new CertificateQueryModel();
    }

    public class CertificateCmdModel
    {
        private readonly Dictionary<Guid, string> _toBeInstalled = new Dictionary<Guid, string>();

        /// <summary>Endpoints and configuration elements applied, committed or configured, with their location.</summary>
        public Dictionary<Guid, string> Installed { get; } = new Dictionary<Guid, string>();

        public void SetLocationOnEndpointToBeInstalled(Guid endpointId, string location) => _toBeInstalled[endpointId] = location;

        public RegistrationStatus CommitConfigurationElementsToBeInstalled(IEnumerable<Guid> ids) => Install(ids);

        public RegistrationStatus ApplyCertificatesForEndpointsToBeInstalled(IEnumerable<Guid> ids) => Install(ids);

        public RegistrationResult ConfigureClientEndpointsToBeInstalled(IEnumerable<Guid> ids, bool skipServerContact)
        {
            var status = Install(ids);
            var clientStatus = status == RegistrationStatus.LocationNotSet ? RegisterClientStatus.LocationNotSet
                : status != RegistrationStatus.Success ? RegisterClientStatus.UnknownError
                : skipServerContact ? RegisterClientStatus.ServerNotContacted : RegisterClientStatus.Success;
            return new RegistrationResult(clientStatus == RegisterClientStatus.Success || clientStatus == RegisterClientStatus.ServerNotContacted
                ? RegistrationResultType.Success : RegistrationResultType.Error, clientStatus);
        }

        public void RemoveClientEndpointInstalled(Guid id) => Installed.Remove(id);

        public void RemoveServerEndpointInstalled(Guid id) => Installed.Remove(id);

        public void RemoveConfigurationElementInstalled(Guid id) => Installed.Remove(id);

        private RegistrationStatus Install(IEnumerable<Guid> ids)
        {
            var list = ids?.ToList() ?? new List<Guid>();
            if (list.Count == 0)
                return RegistrationStatus.UnknownEndpoint;
            if (list.Any(id => !_toBeInstalled.TryGetValue(id, out string location) || string.IsNullOrEmpty(location)))
                return RegistrationStatus.LocationNotSet;
            foreach (var id in list)
                Installed[id] = _toBeInstalled[id];
            return RegistrationStatus.Success;
        }
    }

    public class CertificateQueryModel
    {
        /// <summary>The management server's address as the installer holds it (MANAGEMENTSERVERURI), or null.</summary>
        public Uri GetManagementServer() =>
            GlobalData.TryGetValue("MANAGEMENTSERVERURI", out string uri) && Uri.TryCreate(uri, UriKind.Absolute, out Uri result) ? result : null;
    }
}
