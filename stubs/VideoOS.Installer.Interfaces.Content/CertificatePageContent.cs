// Stand-in for the installer framework's VideoOS.Installer.Interfaces.Content: what a plug-in puts on the installer's
// common certificate page: its certificate groups and the client / server endpoints and configuration elements
// that get the chosen certificate (each names the registrar type the server configurator later runs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Installer.Interfaces.Content
{
    public class CertificatePageContent
    {
        public List<ServerCertificateGroup> ServerCertificateGroups { get; } = new List<ServerCertificateGroup>();

        public List<ClientEndpoint> ClientEndpoints { get; } = new List<ClientEndpoint>();

        public List<ServerEndpoint> ServerEndpoints { get; } = new List<ServerEndpoint>();

        public List<SystemConfigurationElement> SystemConfigurationElements { get; } = new List<SystemConfigurationElement>();

        public override string ToString()
        {
            return "Certificate groups: " + string.Join(", ", ServerCertificateGroups.Select(g => g.Title + " [" + g.LegacyEncryption + "]"))
                + Environment.NewLine + "Client endpoints: " + string.Join(", ", ClientEndpoints.Select(e => e.DisplayName))
                + Environment.NewLine + "Server endpoints: " + string.Join(", ", ServerEndpoints.Select(e => e.DisplayName))
                + Environment.NewLine + "Configuration elements: " + string.Join(", ", SystemConfigurationElements.Select(e => e.DisplayName));
        }
    }

    /// <summary>A group of endpoints that share one certificate; its two installer parameters carry the user's choice.</summary>
    public class ServerCertificateGroup
    {
        public static readonly Guid ServerToServerCommunicationGroupId = new Guid("6B2E1C0A-2F44-4C38-9B1B-0D7A52B0E9E1");

        public ServerCertificateGroup(Guid id, string title, string subtitle, string enableEncryptionParameter, string certificateThumbprintParameter,
            string presenterTypeName, Func<LegacyEncryption> legacyEncryptionProvider = null)
        {
            Id = id;
            Title = title;
            Subtitle = subtitle;
            EnableEncryptionParameter = enableEncryptionParameter;
            CertificateThumbprintParameter = certificateThumbprintParameter;
            PresenterTypeName = presenterTypeName;
            LegacyEncryptionProvider = legacyEncryptionProvider;
        }

        public Guid Id { get; }

        public string Title { get; }

        public string Subtitle { get; }

        public string EnableEncryptionParameter { get; }

        public string CertificateThumbprintParameter { get; }

        public string PresenterTypeName { get; }

        public Func<LegacyEncryption> LegacyEncryptionProvider { get; }

        /// <summary>The earlier setting, asked from the plug-in only when read.</summary>
        public LegacyEncryption LegacyEncryption => LegacyEncryptionProvider?.Invoke() ?? LegacyEncryption.Empty;
    }

    /// <summary>The group of server-to-server communication that most endpoints join.</summary>
    public class ServerToServerCommunicationCertificateGroup : ServerCertificateGroup
    {
        public ServerToServerCommunicationCertificateGroup(Func<LegacyEncryption> legacyEncryptionProvider = null)
            : base(ServerToServerCommunicationGroupId, "ServerToServerCommunicationTitle", "ServerToServerCommunicationSubtitle",
                  "SERVERENABLEENCRYPTION", "SERVERCERTIFICATETHUMBPRINT", null, legacyEncryptionProvider)
        {
        }
    }

    public class ClientEndpoint
    {
        public ClientEndpoint(Guid id, string displayName, string registrationServiceType, string setServerAddressType, Guid? groupId = null)
        {
            Id = id;
            DisplayName = displayName;
            RegistrationServiceType = registrationServiceType;
            SetServerAddressType = setServerAddressType;
            GroupId = groupId;
        }

        public Guid Id { get; }

        public string DisplayName { get; }

        public string RegistrationServiceType { get; }

        public string SetServerAddressType { get; }

        public Guid? GroupId { get; }
    }

    public class ServerEndpoint
    {
        public ServerEndpoint(Guid id, string displayName, Guid groupId, string registrationServiceType,
            string serviceRegistrarTypeName = null, string serviceRegistrarInstallerActionTypeName = null)
        {
            Id = id;
            DisplayName = displayName;
            GroupId = groupId;
            RegistrationServiceType = registrationServiceType;
            ServiceRegistrarTypeName = serviceRegistrarTypeName;
            ServiceRegistrarInstallerActionTypeName = serviceRegistrarInstallerActionTypeName;
        }

        public Guid Id { get; }

        public string DisplayName { get; }

        public Guid GroupId { get; }

        public string RegistrationServiceType { get; }

        public string ServiceRegistrarTypeName { get; }

        public string ServiceRegistrarInstallerActionTypeName { get; }
    }

    public enum ConfigurationPurpose
    {
        Certificate
    }

    public enum SystemFeature
    {
        Core
    }

    public class SystemConfigurationElement
    {
        public SystemConfigurationElement(Guid id, string displayName, ConfigurationPurpose purpose, SystemFeature feature, string registrarTypeName)
        {
            Id = id;
            DisplayName = displayName;
            Purpose = purpose;
            Feature = feature;
            RegistrarTypeName = registrarTypeName;
        }

        public Guid Id { get; }

        public string DisplayName { get; }

        public ConfigurationPurpose Purpose { get; }

        public SystemFeature Feature { get; }

        public string RegistrarTypeName { get; }
    }
}
