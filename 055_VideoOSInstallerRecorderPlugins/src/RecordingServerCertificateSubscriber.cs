/*
 * Builds the certificate page content for a recording server install. It lists the recorder client
 * and server endpoints and the image server endpoint, and adds failover server and client
 * endpoints when the ISFAILOVER parameter is true. It also adds two certificate groups,
 * server-to-server and image server. Each group gets a delegate from one shared
 * LegacyCertificateThumbprintProvider, so the groups can read the previous encryption setting from
 * the recorder config file or http.sys.
 */
using System;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Utilities.EnvironmentServices;
using LogManager = VideoOS.Installer.Logging.LogManager;

namespace VideoOS.Installer.RecorderPlugins
{
  public class RecordingServerCertificateSubscriber : CertificateSubscriberBase
  {
    public RecordingServerCertificateSubscriber() : base(LogManager.InnerLog)
    {
      // This is the constructor that the Installer framework will use.
      // It needs to pass the actual logmanager, if not logging will not function.
    }

    public override Guid Id
    {
      get { return new Guid("0028D315-292F-492A-8A6C-B3781BE36128"); }
    }

    public override CertificatePageContent GetContent()
    {
      var runningAsFailover = Parameters["ISFAILOVER"];
      // Only a value equal to "true" ignoring case marks failover, so "True" and "TRUE" count,
      // while null or any other text means a recorder install.
      var isFailover = (runningAsFailover != null && string.Equals(runningAsFailover, bool.TrueString, StringComparison.OrdinalIgnoreCase));

      // Recorder client and server endpoints both join the server-to-server group; only the server
      // endpoint also gets a register-this-server type.
      var content = new CertificatePageContent();

      // Configure the client endpoints representing the client communication for the recorder and failover components
      content.ClientEndpoints.Add(new ClientEndpoint(
        ServerConfiguratorData.RecorderClientId,
        "RecordingClientEndPointDisplayName",
        ServerConfiguratorData.RecorderClientRegisterImplementationType,
        ServerConfiguratorData.RecorderSetServerAddressImplementationType,
        ServerCertificateGroup.ServerToServerCommunicationGroupId));

      // Configure the type and display name of the server communication components
      content.ServerEndpoints.Add(new ServerEndpoint(
        ServerConfiguratorData.RecorderServerId,
        "RecordingServerEndPointDisplayName",
        ServerCertificateGroup.ServerToServerCommunicationGroupId,
        ServerConfiguratorData.RecorderServerRegisterImplementationType,
        ServerConfiguratorData.RecorderRegisterThisServerImplementationType));

      // The image server endpoint joins its own image server group and, unlike the recorder server
      // endpoint, carries no register-this-server type.
      content.ServerEndpoints.Add(new ServerEndpoint(
        ServerConfiguratorData.ImageServerServerId,
        "ImageServerEndPointDisplayName",
        ServerConfiguratorData.ImageServerCertificateGroupId,
        ServerConfiguratorData.ImageServerRegisterImplementationType));

      if (isFailover)
      {
        // Failover adds both a server and a client endpoint, each in the server-to-server group,
        // mirroring the recorder pair.
        content.ServerEndpoints.Add(new ServerEndpoint(
          ServerConfiguratorData.FailoverServerId,
          "FailoverServerEndPointDisplayName",
          ServerCertificateGroup.ServerToServerCommunicationGroupId,
          ServerConfiguratorData.FailoverServerRegisterImplementationType));
        content.ClientEndpoints.Add(new ClientEndpoint(
          ServerConfiguratorData.FailoverClientId,
          "FailoverClientEndPointDisplayName",
          ServerConfiguratorData.FailoverClientRegisterImplementationType,
          ServerConfiguratorData.FailoverSetServerAddressImplementationType,
          ServerCertificateGroup.ServerToServerCommunicationGroupId));
      }

      // One provider serves both groups, so its cached config document is loaded at most once
      // between them.
      var legacyEncryptionProvider = new LegacyCertificateThumbprintProvider(new FileService(), VideoOS.Common.Integration.OemResources.Instance);

      // Method groups are passed, not invoked, so the config file and http.sys are read only when
      // a group calls its delegate.
      content.ServerCertificateGroups.Add(new ServerToServerCommunicationCertificateGroup(
        legacyEncryptionProvider.GetRecordingServerLegacyEncryption));

      content.ServerCertificateGroups.Add(new ImageServerCommunicationGroup(
        legacyEncryptionProvider.GetImageServerLegacyEncryption));

      return content;
    }
  }
}
