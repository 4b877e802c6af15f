using System;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.Logging;

namespace EventServerTaskPlugin
{
    /// <summary>
    /// Describes the certificate group and client/server endpoints the installer's certificate page
    /// shows for the event server.
    /// </summary>
    public class EventServerCertificateSubscriber : CertificateSubscriberBase
    {
        public EventServerCertificateSubscriber() : base(LogManager.InnerLog)
        {

        }


        public override Guid Id
        {
            get
            {
                // This Guid must be unique!
                // You can generate an id using the C:\GUID.exe tool: From the windows menu (Start or Windows logo) - Select all programs - Select Developer Tools - Select Guid Generator - Select GUID Registry Format with brackets and click copy. Use VS2019 menu Edit - Paste Special - Paste as C# String to easily paste the guid into the string format.
                return new Guid("8C6A2B8D-5BDE-4FCF-8E7F-27A4A27409DC");
            }
        }

        public override CertificatePageContent GetContent()
        {
            var certificatePageContent = new CertificatePageContent();

            //Client certificates
            certificatePageContent.ServerCertificateGroups.Add(new EventServerCommunicationGroup());

            //Event Server Client To Management Server Communication
            certificatePageContent.ClientEndpoints.Add(new ClientEndpoint(ServerConfiguratorData.CALLED_EVENT_SERVER_CLIENT_ID, "EventServerClientEndPointDisplayName", null,
                ServerConfiguratorData.ServerAddressRegistrarImplementationType));

            //Callee: Server Certificate Each Management Server
            //Caller: Client Certificate Registrar Management Server

            //Event Server Communication Receiver
            certificatePageContent.ServerEndpoints.Add(new ServerEndpoint(ServerConfiguratorData.CALLED_EVENT_SERVER_ID, "EventServerEndPointDisplayName",
                ServerConfiguratorData.EventServerCertificateGroupId, ServerConfiguratorData.EventServerServicesEndpointRegistrarImplementationType, ServerConfiguratorData.RegisterServiceImplementationType));

            //Callee: Server Certificate Event Server
            //Caller: Client Certificate Trusted

            //Event And Status Server Communication Receiver
            certificatePageContent.ServerEndpoints.Add(new ServerEndpoint(ServerConfiguratorData.CALLED_EVENTS_AND_STATUS_SERVER_ID, "EventAndStatusServerEndPointDisplayName",
                ServerCertificateGroup.ServerToServerCommunicationGroupId, ServerConfiguratorData.EventAndStatusServerEndpointRegistrarImplementationType));

            //Callee: Server Certificate Each Event And Status Server
            //Caller: Client Certificate Server To Server

            //Event Server Communication Sender
            certificatePageContent.ClientEndpoints.Add(new ClientEndpoint(ServerConfiguratorData.CALLED_EVENT_SERVER_CLIENT_SRVTOSRV_ID, "EventServerClientSrvToSrvEndpointDisplayName",
                ServerConfiguratorData.EventServerClientEndpointRegistrarImplementationType, ServerConfiguratorData.EventServerSetManagementServerAddressRegistrarImplementationType, ServerCertificateGroup.ServerToServerCommunicationGroupId));

            //Callee: Server Certificate Event Server
            //Caller: Client Certificate Server To Server

            return certificatePageContent;
        }
    }
}
