/*
 * Reads OAuth client settings from the Recording Server configuration file and from a secret store
 * in the common application data folder. It then builds a client-credentials token handler and a
 * token cache from them. ReadRecorderConfigValue is the one XPath reader behind the address and
 * client id lookups. The handler factory calls all three readers, and the cache factory wraps
 * whatever handler it is given.
 */
using System;
using System.IO;
using System.Xml.XPath;
using System.Collections.Generic;
using VideoOS.Utilities.Cryptography;
using VideoOS.IdentityServer.Common;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.Common.Integration;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// VPS IO Driver protocol to get information for OAuth and Token flow
    /// </summary>
    public static class VpsAuth
    {
        private static string ReadRecorderConfigValue(string xpath)
        {
            // The file is opened and parsed again on every call; nothing is cached between
            // lookups.
            var configFilePath = Path.Combine(OemResources.Instance.Recorder.CommonApplicationDataFolder, OemResources.Instance.Recorder.ConfigFileName);
            var doc = new XPathDocument(configFilePath);

            var navigator = doc.CreateNavigator();

            var iterator = navigator.Select(xpath);

            // Zero matches and several matches both throw, so a duplicated element fails the same
            // way a missing one does.
            if (iterator.Count != 1)
            {
                throw new KeyNotFoundException("Did not find unique value of '" + xpath + "' in Recording Server configuration file '" + configFilePath + "'");
            }
            iterator.MoveNext();
            return iterator.Current.Value;
        }

        /// <summary>
        /// Read Authorization Server Address from VideosOS_RecorderConfig.xml
        /// </summary>
        /// <returns></returns>
        public static Uri ReadAuthorizationServerAddress()
        {
            var val = ReadRecorderConfigValue("/recorderconfig/server/authorizationserveraddress");
            // The Uri constructor throws if the stored text is not a valid absolute URI.
            return new Uri(val);
        }

        /// <summary>
        /// Read ClientID from VideosOS_RecorderConfig.xml
        /// </summary>
        /// <returns></returns>
        public static string ReadClientID()
        {
            return ReadRecorderConfigValue("/recorderconfig/recorder/ClientRegistrationId");
        }

        /// <summary>
        /// Read ClientSecrect from idp.sec
        /// </summary>
        /// <returns></returns>
        public static string ReadClientSecret()
        {
            var secretProvider = new FileSecretProvider(OemResources.Instance.Recorder.CommonApplicationDataFolder,
                "idp.tmp", "idp.sec");

            // The handler is disposed as soon as its characters have been copied into a new
            // string.
            using (var secretHandler = new SecretHandler(secretProvider))
            {
                return new string(secretHandler.ReadSecret());
            }
        }

        public static IdentityServerTokenHandler CreateAuthorizationServerTokenHandler()
        {
            // Uses the configured address and client id with the client_credentials grant, then
            // passes "vps" and the secret. Each reader runs once, so the config file is parsed
            // twice here.
            return new IdentityServerTokenHandler(
                new IdentityServerClientSettings(
                    ReadAuthorizationServerAddress(),
                    ReadClientID(),
                    "client_credentials"),
                "vps",
                ReadClientSecret());
        }

        public static TokenCache CreateAuthorizationServerTokenCache(IIdentityServerTokenHandler tokenHandler)
        {
            // The cache is returned unstarted; VpsHardwareDriver.Start calls Start on it before
            // use.
            return new TokenCache(tokenHandler);
        }
    }
}
