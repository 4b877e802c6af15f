/*
 * Calls the management server's ServerCommandService over WCF to read and write global
 * custom-settings XML by id. Each read, write or clean-up builds a fresh client for the master
 * site, logs in for a token, makes one call with that token and closes the client. Instances
 * instead keeps one shared client and rebuilds it when it is unusable. A chain of CreateWcfClient
 * overloads derives the endpoint URI from a host name, picks a binding by whether the login is a
 * basic user and attaches the matching credentials.
 */
using System;
using System.IdentityModel.Selectors;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Xml;
using System.Security.Authentication;
using VideoOS.Platform;
using System.ServiceModel.Channels;
using VideoOS.Platform.Login;
using VideoOS.Platform.Util;
using System.Text;


namespace SELRANO.ExportManager.Shared.CustomServerService
{
    public class CustomServerCommandService
    {
        static VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient _ServerCommandService;
        /// <summary>
        /// A client in Created, Opening or Opened state is kept, and any other state, such as
        /// Faulted or Closed, is aborted and replaced. A Login call then checks the client; if it
        /// throws, the client is aborted and replaced once more without another check.
        /// </summary>
        public static VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient Instances
        {
            get
            {
                if (_ServerCommandService == null)
                {
                    _ServerCommandService = CreateWcfClient(LoginSettingsCache.GetLoginSettings(EnvironmentManager.Instance.MasterSite));
                }
                if (!_ServerCommandService.State.Equals(System.ServiceModel.CommunicationState.Opened))
                {
                    if (!_ServerCommandService.State.Equals(System.ServiceModel.CommunicationState.Opening))
                    {
                        if (!_ServerCommandService.State.Equals(System.ServiceModel.CommunicationState.Created))
                        {
                            try { _ServerCommandService.Abort(); }
                            catch (Exception) { }
                            _ServerCommandService = CreateWcfClient(LoginSettingsCache.GetLoginSettings(EnvironmentManager.Instance.MasterSite));
                        }
                    }
                }
                try
                {
                    _ServerCommandService.Login(Guid.Empty, "");
                }
                catch (Exception)
                {
                    try { _ServerCommandService.Abort(); }
                    catch (Exception) { }
                    _ServerCommandService = CreateWcfClient(LoginSettingsCache.GetLoginSettings(EnvironmentManager.Instance.MasterSite));
                }
                return _ServerCommandService;
            }
        }


        /// <summary>
        /// Returns a two-element array: the stored document's root element or null, and whether the
        /// service reported itself online. Errors while fetching or parsing the setting leave the
        /// node null but still return the online flag, while an exception from Login reaches the
        /// caller. A setting written by CleanUPCustomSettingsData reads back as a "cleared" root
        /// element.
        /// </summary>
        public static object[] ReadCustomSettingsData(Guid smartConfigID)
        {
            XmlNode aNode = null;
            VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient serverCommandService = CreateWcfClient(LoginSettingsCache.GetLoginSettings(EnvironmentManager.Instance.MasterSite));

            bool success = false;
            lock (serverCommandService)
            {
                string token = serverCommandService.Login(Guid.Empty, "").Token;
                if (serverCommandService.IsOnline())
                {
                    success = true;
                }
                try
                {
                    VideoOS.Common.Proxy.Server.WCF.CustomSettingInternal cSIndata = serverCommandService.GetCustomSettingDataGlobal(token, smartConfigID);

                    XmlDocument document = new XmlDocument();
                    string aString = cSIndata.CustomSettingData.CustomSettingDataXml;
                    document.LoadXml(aString);
                    aNode = document.DocumentElement;
                }
                catch (Exception) { }
            }
            ((ICommunicationObject)serverCommandService).Close();
            return new object[] { aNode, success };
        }

        /// <summary>
        /// Stores the node's OuterXml, the element itself included, as the global setting under
        /// configId. Exceptions from Login or the set call reach the caller.
        /// </summary>
        public static void WriteCustomSettingsData(Guid configId, XmlNode xmlNode)
        {
            VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient serverCommandService = CreateWcfClient(LoginSettingsCache.GetLoginSettings(EnvironmentManager.Instance.MasterSite));
            lock (serverCommandService)
            {
                string token = serverCommandService.Login(Guid.Empty, "").Token;
                XmlDocument xDocument = new XmlDocument();

                VideoOS.Common.Proxy.Server.WCF.CustomSettingInternalData cSIdata = new VideoOS.Common.Proxy.Server.WCF.CustomSettingInternalData();
                cSIdata.CustomSettingDataXml = xmlNode.OuterXml;
                serverCommandService.SetCustomSettingDataGlobal(token, configId, cSIdata, true);
            }
            ((ICommunicationObject)serverCommandService).Close();
        }

        /// <summary>
        /// Overwrites the setting with an empty "cleared" element instead of removing it. Because
        /// that element has no processingserver children, ExportManagerConfiguration reads it as an
        /// empty server list.
        /// </summary>
        public static void CleanUPCustomSettingsData(Guid configId)
        {
            VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient serverCommandService = CreateWcfClient(LoginSettingsCache.GetLoginSettings(EnvironmentManager.Instance.MasterSite));
            lock (serverCommandService)
            {
                string token = serverCommandService.Login(Guid.Empty, "").Token;

                VideoOS.Common.Proxy.Server.WCF.CustomSettingInternalData cSIdata = new VideoOS.Common.Proxy.Server.WCF.CustomSettingInternalData();
                cSIdata.CustomSettingDataXml = "<cleared></cleared>";
                serverCommandService.SetCustomSettingDataGlobal(token, configId, cSIdata, true);
            }
            ((ICommunicationObject)serverCommandService).Close();
        }

        /* ------------ INTERNAL CODE ------------------------ */
        private static VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient CreateWcfClient(LoginSettings loginSettings)
        {
            // Targets the master site's host name, so this client always reaches the management
            // server of the master site.
            return CreateWcfClient(loginSettings, EnvironmentManager.Instance.MasterSite.ServerId.ServerHostname);
        }

        /// <summary>
        /// Basic users get https and all others http, so the scheme agrees with the binding
        /// GetBinding returns. The URI is the host plus the fixed ServerCommandService path, on the
        /// scheme's default port.
        /// </summary>
        private static VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient CreateWcfClient(LoginSettings loginSettings, string hostName)
        {
            var uriBuilder = new UriBuilder
            {
                Scheme = loginSettings.IsBasicUser ? Uri.UriSchemeHttps : Uri.UriSchemeHttp,
                Host = hostName,
                Path = "ManagementServer/ServerCommandService.svc"
            };
            return CreateWcfClient(loginSettings, uriBuilder.Uri);
        }

        /// <summary>
        /// Always uses http, whatever the login type, on the given port.
        /// </summary>
        public static VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient CreateWcfClient(LoginSettings loginSettings, string hostName, int port)
        {
            var uriBuilder = new UriBuilder
            {
                Scheme = Uri.UriSchemeHttp,
                Host = hostName,
                Port = port,
                Path = "ManagementServer/ServerCommandService.svc"
            };
            return CreateWcfClient(loginSettings, uriBuilder.Uri);
        }

        /// <summary>
        /// The endpoint carries an SPN identity that SpnFactory derives from the URI. Basic users
        /// send their user name with a "[BASIC]\" prefix plus their password. Other users send the
        /// network credential cached for the master site.
        /// </summary>
        private static VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient CreateWcfClient(LoginSettings loginSettings, Uri uri)
        {
            var binding = GetBinding(loginSettings.IsBasicUser);

            string identity = SpnFactory.GetSpn(uri);

            EndpointAddress ea = new EndpointAddress(uri, EndpointIdentity.CreateSpnIdentity(identity));

            var client = new VideoOS.Common.Proxy.Server.WCF.ServerCommandServiceClient(binding, ea);

            client.ClientCredentials.ServiceCertificate.SslCertificateAuthentication = new X509ServiceCertificateAuthentication()
            {
                CertificateValidationMode = X509CertificateValidationMode.Custom,
                // this is the key to accept self signed certificates
                CustomCertificateValidator = new CustomCertificateAcceptor()
            };

            if (loginSettings.IsBasicUser)
            {
                client.ClientCredentials.UserName.UserName = "[BASIC]\\" + loginSettings.NetworkCredential.UserName;
                client.ClientCredentials.UserName.Password = loginSettings.NetworkCredential.Password;
            }
            else
            {
                client.ClientCredentials.Windows.ClientCredential = LoginSettingsCache.GetNetworkCredential(EnvironmentManager.Instance.MasterSite.ServerId);
            }

            return client;
        }


        /// <summary>
        /// Windows logins use WSHttpBinding with Windows message credentials. Basic logins use
        /// BasicHttpBinding with transport security and HTTP Basic authentication, which matches
        /// the https URI chosen for basic users. Both raise message sizes and reader quotas to
        /// their maximum so large settings XML is accepted.
        /// </summary>
        internal static System.ServiceModel.Channels.Binding GetBinding(bool IsBasic)
        {
            if (!IsBasic)
            {
                var wsbinding = new WSHttpBinding();
                wsbinding.Security.Message.ClientCredentialType = MessageCredentialType.Windows;
                wsbinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                wsbinding.MaxReceivedMessageSize = int.MaxValue;
                wsbinding.MaxBufferPoolSize = int.MaxValue;
                // Replaces the whole quota object with the maximum quotas, which also covers the
                // string-length limit set above.
                wsbinding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                return wsbinding;
            }

            var basicbinding = new BasicHttpBinding()
            {
                ReaderQuotas = { MaxStringContentLength = Int32.MaxValue },
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue,
                MaxBufferPoolSize = Int32.MaxValue,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                UseDefaultWebProxy = true,
                AllowCookies = false,
                Security =
                {
                    Mode = BasicHttpSecurityMode.Transport,
                    Transport = {ClientCredentialType = HttpClientCredentialType.Basic}
                }
            };
            return basicbinding;
        }
    }

    public class CustomCertificateAcceptor : X509CertificateValidator
    {
        public override void Validate(X509Certificate2 certificate)
        {
        }
    }
}
