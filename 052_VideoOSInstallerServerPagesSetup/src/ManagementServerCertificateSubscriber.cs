/*
 * Supplies the certificate wizard page with the management server's certificate participants.
 * GetContent builds a CertificatePageContent with one server-to-server certificate group. Assigned
 * to that group are three client endpoints, three server endpoints and one system configuration
 * element, and each names its registrar types by assembly-qualified type name string. The page is
 * offered whenever parameters are given, and this subscriber adds no parameters of its own.
 */
using System;
using System.Collections.Generic;

using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.ServerConfiguratorPlugin;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    public class ManagementServerCertificateSubscriber : IWizardCommonPageSubscription<CertificatePageContent>
    {
        /// <summary>
        /// The expression body builds a new Guid on each read, but always with the same value, so
        /// the subscriber's identity stays stable.
        /// </summary>
        public Guid Id => new Guid("B905D253-9489-4EE0-BC23-576214E813DE");

        /// <summary>
        /// Throws on null parameters; otherwise returns true whatever the dictionary holds.
        /// </summary>
        public bool BeforeActivate(Dictionary<string, string> parameters)
        {
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            return true;
        }

        /// <summary>
        /// Returns a new empty dictionary on each call; the content argument is not read.
        /// </summary>
        public Dictionary<string, string> CollectParameters(CertificatePageContent content)
        {
            return new Dictionary<string, string>();
        }

        public CertificatePageContent GetContent()
        {
            var content = new CertificatePageContent();

            // Passes LegacyEncryptionProvider as a delegate rather than its result, so
            // ServerConfigurator is consulted only if and when the group calls it.
            content.ServerCertificateGroups.Add(new ServerToServerCommunicationCertificateGroup(LegacyEncryptionProvider));

            // For the management client endpoint the third argument names a registrar type and the
            // fourth is null, the reverse of the Download Manager entry below.
            content.ClientEndpoints.Add(new ClientEndpoint(
                                            ServerConfiguratorData.ManagementServerClientId,
                                            "ManagementClientEndPointDisplayName",
                                            "VideoOS.Server.CertificateRegistration.ManagementServerClientEndpointRegistrar, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89",
                                            null,
                                            ServerCertificateGroup.ServerToServerCommunicationGroupId));

            // The management server endpoint has a registration type only; both service registrar
            // type names are null.
            content.ServerEndpoints.Add(new ServerEndpoint(
                                            ServerConfiguratorData.ManagementServerId,
                                            "ManagementServerEndPointDisplayName",
                                            ServerCertificateGroup.ServerToServerCommunicationGroupId,
                                            "VideoOS.Server.CertificateRegistration.ManagementServerEndpointRegistrar, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89",
                                            serviceRegistrarTypeName: null,
                                            serviceRegistrarInstallerActionTypeName: null));

            // Classed as a certificate-purpose element of the Core system feature, with its own
            // registrar type.
            content.SystemConfigurationElements.Add(new SystemConfigurationElement(
                                            ServerConfiguratorData.ManagementServerConfigurationElementId,
                                            "ManagementServerSystemConfigurationDisplayName",
                                            ConfigurationPurpose.Certificate,
                                            SystemFeature.Core,
                                            "VideoOS.Server.CertificateRegistration.ManagementServerSystemConfigurationRegistrar, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89"));

            // Unlike the management server endpoint, the report server and Incident Manager
            // endpoints also name a service registrar type. The installer action type stays null
            // for all three server endpoints.
            content.ServerEndpoints.Add(new ServerEndpoint(
                                            ServerConfiguratorData.ReportServerId,
                                            "ReportServerEndPointDisplayName",
                                            ServerCertificateGroup.ServerToServerCommunicationGroupId,
                                            registrationServiceType: "VideoOS.Server.CertificateRegistration.ReportServerEndpointRegistrar, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89",
                                            serviceRegistrarTypeName: "VideoOS.Server.CertificateRegistration.ReportServerRegisterService, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89",
                                            serviceRegistrarInstallerActionTypeName: null
                                            ));

            // The Incident Manager registrars come from VideoOS.IM.Server.Registrars rather than
            // VideoOS.Server.CertificateRegistration.
            content.ServerEndpoints.Add(new ServerEndpoint(
                                            ServerConfiguratorData.IncidentManagerServerId,
                                            "IncidentManagerServerEndPointDisplayName",
                                            ServerCertificateGroup.ServerToServerCommunicationGroupId,
                                            registrationServiceType: "VideoOS.IM.Server.Registrars.IncidentManagerRegisterEndpointRegistrar, VideoOS.IM.Server.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89",
                                            serviceRegistrarTypeName: "VideoOS.IM.Server.Registrars.IncidentManagerServiceRegistrationUpdateRegistrar, VideoOS.IM.Server.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89",
                                            serviceRegistrarInstallerActionTypeName: null
                                            ));

            // The third argument is null, and the fourth comes from ServerConfiguratorData instead
            // of a literal type name.
            content.ClientEndpoints.Add(new ClientEndpoint(
                                            ServerConfiguratorData.DownloadManagerClientId,
                                            "DownloadManagerClientEndPointDisplayName",
                                            null,
                                            ServerConfiguratorData.DownloadManagerSetManagementServerImplementationType,
                                            ServerCertificateGroup.ServerToServerCommunicationGroupId
                                            ));

            // Supplies both type names, each from the Incident Manager registrar assembly.
            content.ClientEndpoints.Add(new ClientEndpoint(
                                            ServerConfiguratorData.IncidentManagerClientId,
                                            "IncidentManagerServerClientEndPointDisplayName",
                                            "VideoOS.IM.Server.Registrars.IncidentManagerClientEndpointRegistrar, VideoOS.IM.Server.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89",
                                            "VideoOS.IM.Server.Registrars.IncidentManagerSetManagementServerRegistrar, VideoOS.IM.Server.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89",
                                            ServerCertificateGroup.ServerToServerCommunicationGroupId
                                            ));

            return content;
        }

        /// <summary>
        /// Looks up the encryption through ServerConfigurator on each call; the certificate group
        /// built in GetContent holds this method as its provider.
        /// </summary>
        private LegacyEncryption LegacyEncryptionProvider()
        {
            return ServerConfigurator.GetManagementServerLegacyEncryption();
        }
    }
}
