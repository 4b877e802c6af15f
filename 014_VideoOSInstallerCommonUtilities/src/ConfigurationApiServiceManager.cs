/*
 * Supplies the configuration API client to the WebServiceManagerBase class, pointed at the
 * ManagementServer configuration service on a given host and port. The public constructor fixes
 * the host to localhost, and the internal one takes any server name.
 */
using System;
using System.Globalization;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace VideoOS.Installer.Common.Utilities
{
    [CLSCompliant(false)]
    public class ConfigurationApiServiceManager : VideoOS.Management.Common.WebServiceManagerBase<ConfigurationApiServiceClient, VideoOS.ConfigurationAPI.IConfigurationService>
    {
        private int _servicePort;
        private string _serverName;

        internal ConfigurationApiServiceManager(string serverName, int servicePort)
        {
            _servicePort = servicePort;
            _serverName = serverName;
        }

        public ConfigurationApiServiceManager(int servicePort) : this("localhost", servicePort) { }

        protected override ConfigurationApiServiceClient CreateClientObject()
        {
            System.ServiceModel.Channels.Binding binding = CreateDefaultBinding();
            Uri serviceAddress = new Uri(string.Format(CultureInfo.InvariantCulture, "http://{0}:{1}/ManagementServer/ConfigurationApiService.svc", _serverName, _servicePort));

            string spn = SpnFactory.GetSpn(serviceAddress);
            EndpointAddress endpointAddress = new EndpointAddress(serviceAddress, System.ServiceModel.EndpointIdentity.CreateSpnIdentity(spn));
            ConfigurationApiServiceClient client = new ConfigurationApiServiceClient(binding, endpointAddress);

            // We need to bump up the object size parsed by the DataContractSerializer since we are recieving larger messages
            foreach (var operation in client.Endpoint.Contract.Operations)
            {
                // Operations without a DataContractSerializerOperationBehavior are left unchanged.
                // Those that have one get MaxItemsInObjectGraph set to int.MaxValue.
                var operationBehavior = operation.Behaviors[typeof(DataContractSerializerOperationBehavior)];
                if (operationBehavior != null)
                {
                    var dataContractBehavior = operationBehavior as DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                }
            }

            // The process's default credentials become the Windows client credential, so the
            // service sees the identity the installer runs under.
            var cc = CredentialCache.DefaultCredentials;
            NetworkCredential nc = (NetworkCredential)cc;
            client.ClientCredentials.Windows.ClientCredential = nc;
            return client;
        }
    }
}
