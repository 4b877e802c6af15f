/*
 * A WCF client proxy that implements IServerCommand by forwarding each call to the Channel that
 * ClientBase creates. The constructors choose the endpoint from the default config entry, from a
 * named config entry, or from an explicit binding and address.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace VideoOS.IXVOTEC.Services.Agents
{
    internal class ServerCommandProxy : ClientBase<IServerCommand>, IServerCommand
    {
        /// <summary>
        /// ClientBase resolves the endpoint from the application config here, which fails if no
        /// endpoint for this contract is configured.
        /// </summary>
        public ServerCommandProxy()
        {
        }

        public ServerCommandProxy(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public ServerCommandProxy(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public int GetVersion()
        {
            return Channel.GetVersion();
        }

        public string GetServerVersion()
        {
            return Channel.GetServerVersion();
        }

        /// <summary>
        /// The first call through Channel opens the proxy if it is not already open.
        /// </summary>
        public LoginInfo Login(Guid instanceId)
        {
            return Channel.Login(instanceId);
        }

        public UserInfo GetUserInfo(string token)
        {
            return Channel.GetUserInfo(token);
        }
    }
}
