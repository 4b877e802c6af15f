/*
 * WCF client proxy for the IConfigurationService contract. The constructors hand their endpoint
 * configuration name, address or binding straight to ClientBase. Each contract method passes its
 * arguments unchanged to the ClientBase channel and returns the service's reply. No argument
 * checks, caching or retries are added, so WCF faults and communication errors reach the caller as
 * they are. ConfigurationApiServiceManager builds instances of this class with its own binding,
 * address and Windows credentials.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using VideoOS.ConfigurationAPI;

namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>Client for accessing the configuration API service.</summary>
    [CLSCompliant(false)]
    public class ConfigurationApiServiceClient : ClientBase<IConfigurationService>, IConfigurationService
    {
        #region Constructors

        /// <summary>Default constructor. Initializes the endpoint.</summary>
        public ConfigurationApiServiceClient() : base() { }

        /// <summary>Constructor setting up service endpoint configuration name.</summary>
        /// <param name="endpointConfigurationName">Configuration name.</param>
        public ConfigurationApiServiceClient(string endpointConfigurationName) : base(endpointConfigurationName) { }

        /// <summary>Constructor setting up service configuration name and remote service address.</summary>
        /// <param name="endpointConfigurationName">Configuration name.</param>
        /// <param name="remoteAddress">Service address, excluding WSDL part.
        /// Example: http://localhost:55443/api/ServiceResource.svc</param>
        public ConfigurationApiServiceClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) { }
 
        /// <summary>Constructor setting up service configuration name and remote service address.</summary>
        /// <param name="endpointConfigurationName">Configuration name.</param>
        /// <param name="remoteAddress">Service address, excluding WSDL part.
        /// Example: http://localhost:55443/api/ServiceResource.svc</param>
        public ConfigurationApiServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress) { }

        /// <summary>Constructor setting up service binding and remote endpoint address.</summary>
        /// <param name="binding">Endpoint binding.</param>
        /// <param name="remoteAddress">Service address, excluding WSDL part.
        /// Example: http://localhost:55443/api/ServiceResource.svc</param>
        public ConfigurationApiServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        #endregion Constructors

        #region ConfigurationApiServiceClient methods
        
        /// <summary>
        /// Every method from here on is a direct pass-through. The service, not this class, decides
        /// the meaning and validation of paths, item types, filters and method ids.
        /// </summary>
        public ConfigurationItem GetItem(string path)
        {
            return Channel.GetItem(path);
        }
        public ConfigurationItem[] GetItems(string itemType)
        {
            return Channel.GetItems(itemType);
        }
        /// <summary>
        /// Returns the service's validation result as it comes. This class neither inspects it nor
        /// throws when validation fails.
        /// </summary>
        public ValidateResult SetItem(ConfigurationItem item)
        {
            return Channel.SetItem(item);            
        }
        public bool HasChildItems(string path)
        {
            return Channel.HasChildItems(path);
        }
        public ConfigurationItem[] GetChildItems(string path)
        {
            return Channel.GetChildItems(path);
        }
        public ConfigurationItem ConstructItem(string itemType, Property[] properties)
        {
            return Channel.ConstructItem(itemType, properties);
        }
        public ConfigurationItem ConstructChildItem(string itemType, string parentPath)
        {
            return Channel.ConstructChildItem(itemType, parentPath);
        }
        public ValidateResult ValidateItem(ConfigurationItem item)
        {
            return Channel.ValidateItem(item);
        }
        /// <summary>
        /// Returns nothing, so a failure can only show up as an exception from the channel.
        /// </summary>
        public void DeleteItem(string path)
        {
            Channel.DeleteItem(path);
        }
        public ConfigurationItem[] GetDependantItems(string path)
        {
            return Channel.GetDependantItems(path);
        }
        public MethodInfo[] GetMethodInfos()
        {
            return Channel.GetMethodInfos();
        }
        public MethodInfo GetMethodInfo(string methodId)
        {
            return Channel.GetMethodInfo(methodId);
        }
        public ConfigurationItem InvokeMethod(ConfigurationItem item, string method)
        {
            return Channel.InvokeMethod(item, method);
        }
        /// <summary>
        /// The dictionary is whatever the channel deserializes from the reply. The language id is
        /// not checked here.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetTranslations(string languageId)
        {
            return Channel.GetTranslations(languageId);
        }
        public ConfigurationItem[] GetChildItemsHierarchy(string path, string[] itemTypes, ItemFilter[] itemFilters)
        {
            return Channel.GetChildItemsHierarchy(path, itemTypes, itemFilters);
        }
        /// <summary>
        /// maxResult is sent as given; no limit or default is applied on the client side.
        /// </summary>
        public ConfigurationItem[] QueryItems(ItemFilter itemFilter, int maxResult)
        {
            return Channel.QueryItems(itemFilter, maxResult);
        }

        #endregion ConfigurationApiServiceClient methods
    }
}
