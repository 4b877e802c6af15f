/*
 * Holds the type names and fixed IDs that the Event Server certificate setup passes to its
 * endpoint and group definitions. Each string is an assembly-qualified type name giving the type
 * plus its assembly's name, version, culture and public key token. These names must stay in step
 * with the built assemblies.
 */
using System;

namespace EventServerTaskPlugin
{
    internal static class ServerConfiguratorData
    {
        //In registrars dll
        public const string RegisterServiceImplementationType = "VideoOS.EventServer.Registrars.EventServerRegisterService, VideoOS.EventServer.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";

        //Server Address Registrar
        public const string ServerAddressRegistrarImplementationType = "VideoOS.EventServer.Registrars.EventServerSetManagementServerRegistrar, VideoOS.EventServer.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";

        //Event Server Client Endpoint Registrar
        public const string EventServerClientEndpointRegistrarImplementationType = "VideoOS.EventServer.Registrars.EventServerClientEndpointRegistrar, VideoOS.EventServer.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";

        //Event Service Set Management Server Address Registrar
        public const string EventServerSetManagementServerAddressRegistrarImplementationType = "VideoOS.EventServer.Registrars.EventServerSetManagementServerAddressRegistrar, VideoOS.EventServer.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";

        //Event Server Services Endpoint Registrar
        public const string EventServerServicesEndpointRegistrarImplementationType = "VideoOS.EventServer.Registrars.ServerEndpointRegistrar, VideoOS.EventServer.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";

        //Event And Status Server Endpoint Registrar
        public const string EventAndStatusServerEndpointRegistrarImplementationType = "VideoOS.EventServer.Registrars.EventsAndStatusServerEndpointRegistrar, VideoOS.EventServer.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";

        /// <summary>
        /// GetContent uses this ID for the Event Server server endpoint, placed in the
        /// EventServerCertificateGroupId group, with the services endpoint registrar and register
        /// service types.
        /// </summary>
        public static readonly Guid CALLED_EVENT_SERVER_ID = new Guid("40A55870-CBB9-45ED-8E35-E0862E431AB2");
        /// <summary>
        /// ID of the client endpoint that is given the server address registrar type.
        /// </summary>
        public static readonly Guid CALLED_EVENT_SERVER_CLIENT_ID = new Guid("29E4156B-50E1-431D-8E18-B5BDA88CB719");
        /// <summary>
        /// ID of the server-to-server client endpoint, which is given the client endpoint registrar
        /// and set-management-server-address registrar types.
        /// </summary>
        public static readonly Guid CALLED_EVENT_SERVER_CLIENT_SRVTOSRV_ID = new Guid("D1911B19-24FE-48B2-918C-C8CE8197B30D");
        /// <summary>
        /// ID of the events and status server endpoint, which is placed in the shared
        /// server-to-server group rather than the Event Server group.
        /// </summary>
        public static readonly Guid CALLED_EVENTS_AND_STATUS_SERVER_ID = new Guid("39C1B22B-14D0-4B9F-938F-6D09AA318967");

        /// <summary>
        /// Read by both EventServerCommunicationGroup and the matching server endpoint. Unlike the
        /// IDs above, it is not readonly.
        /// </summary>
        internal static Guid EventServerCertificateGroupId = new Guid("7E02E0F5-549D-4113-B8DE-BDA2C1F38DBF");
    }
}
