/*
 * A WCF client proxy that implements IServiceRegistration by forwarding each call unchanged to
 * ClientBase's Channel. The constructors pick the endpoint from the default or named config entry,
 * or from an explicit binding and address.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

// This is a non API implementation of Service Registration Service
namespace VideoOS.IXVOTEC.Services.Agents
{
    internal class ServiceRegistrationProxy : ClientBase<IServiceRegistration>, IServiceRegistration
    {
        public ServiceRegistrationProxy()
        {
        }

        public ServiceRegistrationProxy(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public ServiceRegistrationProxy(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Returns the server's bool reply as is. A failure in transport or on the server surfaces
        /// as an exception from Channel, not as false.
        /// </summary>
        public bool RegisterServiceWithEndpoints(Guid type, Guid instance, string[] uri, string name, string description, string customData, string endpointDefinition)
        {
            return Channel.RegisterServiceWithEndpoints(type, instance, uri, name, description, customData, endpointDefinition);
        }

        /// <summary>
        /// Takes the instance Guid used at registration.
        /// </summary>
        public void UnregisterService(Guid instance)
        {
            Channel.UnregisterService(instance);
        }

        public ServiceInfo[] GetServices()
        {
            return Channel.GetServices();
        }
    }
}
