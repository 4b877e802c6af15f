/*
 * Registers the Mobile Server as a service with a management server. Registration reuses the base
 * class flow, but reads ports and the service id from the Mobile Server config file,
 * re-initializing it on each use. UpdateUri rewrites the scheme and port of the registration
 * address from that config. Execute compares the target host with the management server address in
 * the config. When they differ, it unregisters from the old host and returns success without
 * registering. Otherwise it defers to the base class.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;
using System.Reflection;
using VideoOS.Mobile.CommonUtilities;
using VideoOS.Mobile.LoginThread;
using VideoOS.Mobile.TrayController.Common.Utilities;
using VideoOS.WebService.Common.ServiceRegistrationService;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.Mobile.CertificateRegistration
{
    public class MobileServerServiceRegistrar : ServerRegisterServiceBase
	{
        private const string RegisteredServiceName  ="Mobile Server";
        private const string ConfigFileName = "VideoOS.MobileServer.Service.exe.config";
        private const string HttpConfigXmlNodeName = "configuration/HttpMetaChannel/Address";
        private const string HttpsConfigXmlNodeName = "configuration/HttpSecureMetaChannel/Address";
        private const string MetaChannelPortXmlAttributeName = "Port";

        /// <summary>
        /// Passes a null service name to the base constructor; the registered name and service type
        /// come from constants.
        /// </summary>
        public MobileServerServiceRegistrar()
            : this(new ServiceRegistrationFactory(), new DnsService(), null)
        {
        }

        public MobileServerServiceRegistrar(IServiceRegistrationFactory serviceRegistrationServiceFactory, IDnsService dnsService, string serviceName)
            : base(serviceRegistrationServiceFactory, dnsService, serviceName, RegisteredServiceName, ServiceTypes.ServiceType_MobileService, false)
        {
        }

        protected override Uri UpdateUri(Uri currentUri, bool isSecure)
        {
            var baseUri = base.UpdateUri(currentUri, isSecure);
            var serverConfig = GetInitializedServerConfig();
            var configXmlNodeName = isSecure ? HttpsConfigXmlNodeName : HttpConfigXmlNodeName;
            var portAddressInServerConfigFile = serverConfig.GetValueFromConfigFile(configXmlNodeName, MetaChannelPortXmlAttributeName);
            var serverUri = new UriBuilder(baseUri)
            {
                Scheme = isSecure ? Uri.UriSchemeHttps : Uri.UriSchemeHttp,
                Port = int.Parse(portAddressInServerConfigFile)
            };
            return serverUri.Uri;
        }

        protected override Status Execute(Uri serverToRegisterTo, Uri unsecureServerToRegisterTo, Uri identityProvider, bool isSecure, NetworkCredential networkCredential)
        {
            var serverConfig = GetInitializedServerConfig();
            Uri currentManagementServerAddressInConfig;
            string configXmlNodeName;

            currentManagementServerAddressInConfig = new Uri(serverConfig.GetManagementServerAddressFromConfig(out configXmlNodeName));

            // A plain, case-sensitive string comparison of host names, so "HOST" and "host" count
            // as a change.
            if (serverToRegisterTo.Host != currentManagementServerAddressInConfig.Host)
            {
                Logger?.LogInfo($"Management Server changed from {currentManagementServerAddressInConfig.Host} to {serverToRegisterTo.Host}. About to unregister \"{RegisteredServiceName}\" from {currentManagementServerAddressInConfig.Host}");
                // Unregistration uses an empty user name and password with the Windows-credentials
                // flag set.
                var username = string.Empty;
                var password = string.Empty;
                var windowsCredentials = true;
                // Guid.Parse throws when the config service id is not a valid GUID, which is
                // outside the try block.
                var serviceId = Guid.Parse(serverConfig.GetServiceId());
                try
                {
                    DrarivelSdkStandaloneActions.UnregisterGracefully(currentManagementServerAddressInConfig, serviceId, username, password, windowsCredentials);
                    Logger?.LogInfo($"Successful unregistration of \"{RegisteredServiceName}\"");
                }
                catch (Exception e)
                {
                    // A failed unregistration is only logged, and the method still reports
                    // success.
                    Logger?.LogInfo($"Ignoring unsuccessful unregistration of \"{RegisteredServiceName}\", got error: {e.Message}");
                }

                // Returns without calling the base, so no registration with the new host happens
                // in this call.
                return Status.SuccessStatus();
            }

            return base.Execute(serverToRegisterTo, unsecureServerToRegisterTo, identityProvider, isSecure, networkCredential);
        }

        protected override ServiceInfo GetServiceInfo(IServiceRegistration serviceRegistrationServiceClient)
        {
            var serviceId = GetInitializedServerConfig().GetServiceId();
            // Matches by the string form of each instance GUID against the config id; the
            // comparison is ordinal and case-sensitive, and the result is null when nothing
            // matches.
            return serviceRegistrationServiceClient.GetServices().FirstOrDefault(x => x.instance.ToString() == serviceId);
        }

        /// <summary>
        /// Called on every use, so each call re-initializes ServerConfig from the file next to the
        /// executing assembly.
        /// </summary>
        private static IServerConfig GetInitializedServerConfig()
        {
            ServerConfig.Init(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ConfigFileName));
            return ServerConfig.Instance;
        }
    }
}
