/*
 * Registers the Report Server and Management Server web applications as clients of an
 * authorization server and stores the secret each registration returns. Both public register
 * methods only pick a secret folder, a client name, scopes and an IIS app pool, then share one
 * path. That path reads or creates a client id in the app's config file, finds the pool's account,
 * registers with retries, writes the returned secret where that account can read it, and records
 * the authorization address in the config. The cleanup methods delete the secret files from the
 * same folders, so folder and file names must stay in step between registration and cleanup.
 */
using System;
using System.IO;
using System.Configuration;
using Server.UACParts;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Common.Integration;
using VideoOS.CertificateRegistration.Common;
using VideoOS.IdentityServer.Common;
using VideoOS.Utilities.Cryptography;
using System.Security.AccessControl;
using System.Configuration.Assemblies;
using System.Xml.XPath;

namespace VideoOS.Server.CertificateRegistration
{
    public class RegistrationIisManagementService : IRegistrationIisManagementService
    {
        /// <summary>
        /// appSettings keys that ReadClientIdFromConfig, ReadAuthAddress and WriteAddressToConfig
        /// look up and write in the service config file.
        /// </summary>
        private const string ClientRegistrationKeyName = "ClientRegistrationId";
        private const string AuthorizationServerKeyName = "AuthorizationServerUri";
        
        /// <summary>
        /// IIS app pool names; the identity account of the chosen pool is granted access to the
        /// written secret file.
        /// </summary>
        private const string ReportServerAppPoolName = "VideoOS ReportServer AppPool";
        private const string ManagementServerAppPoolName = "VideoOS Management Server AppPool";

        public void RegisterReportService(string reportConfigFilePath, Uri authorizationServerUri, ILogger logger)
        {
            // The Report Server secret sits directly in the report web server data folder, the
            // same folder CleanupReportService deletes from.
            Register(reportConfigFilePath, authorizationServerUri, OemResources.Instance.ReportWebServer.CommonApplicationDataFolder, 
                "Report Server", new[] { "datacollector", "managementserver"}, ReportServerAppPoolName, logger);
        }

        public void RegisterIisManagementService(string iisConfigFilePath, Uri authorizationServerUri, ILogger logger)
        {
            // Must match the folder built in CleanupIisManagementService, or cleanup will not find
            // these secret files.
            var secretPath = Path.Combine(OemResources.Instance.Server.CommonApplicationDataFolder, "IIS", "ManagementServer");

            Register(iisConfigFilePath, authorizationServerUri, secretPath,
                "Management Server", new [] { "datacollector", "idp_management" }, ManagementServerAppPoolName, logger);
        }

        private static void Register(string configFilePath, Uri authorizationServerUri, string secretPath, string clientName, string[] scopes, string appPoolName, ILogger logger)
        {
          // A null or missing config file is rejected before anything is written, since every
          // later step opens that file.
          if (configFilePath == null)
            {
                throw new ArgumentNullException(nameof(configFilePath));
            }

          if (!File.Exists(configFilePath))
          {
              throw new FileNotFoundException("Cannot find the configuration file.", configFilePath);
          }

            // In case the Auth URI is not specified, read it from the service config file
            if (authorizationServerUri == null)
            {
              // A null URI falls back to the value stored in the config; if that key is absent it
              // is added empty, and an empty value makes the Uri constructor throw.
              authorizationServerUri = ReadAuthAddress(configFilePath);
            }

            // Read before registering so the id stored in the config is reused across runs; a new
            // one is generated and saved only when none is set.
            string clientId = ReadClientIdFromConfig(configFilePath);
            var serviceAccount = new IisAccountUtility().GetAccountUser(appPoolName);

            RegisterClientResponse response;

          using (var client = new IdpRegistrationClient(authorizationServerUri))
          {
              // The call is wrapped in a lambda so the retry helper can invoke it more than once;
              // the client is disposed only after a response is obtained.
              response = ClientEndpointRegistrarBase.RegisterClientWithRetry(
                  () => client.RegisterClient(clientId, clientName, scopes), logger);
          }

          // The secret is stored before the address is written back, so the config records the
          // authorization server only once registration and storage have both succeeded.
          WriteSecretToDisk(response.Secret, secretPath, serviceAccount);

          WriteAddressToConfig(configFilePath, authorizationServerUri.ToString());
        }

        private static Uri ReadAuthAddress(string configFileName)
        {
          var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap{ExeConfigFilename = configFileName}, ConfigurationUserLevel.None);

          var setting = config.AppSettings.Settings[AuthorizationServerKeyName];
          // A missing key is added with an empty value and saved, then fetched again so setting is
          // not null below.
          if (setting == null)
          {
            // Upgrade support for IIS that does not yet contain the authorization server URL
            AddOrUpdateAppSettings(AuthorizationServerKeyName, "", config);
            setting = config.AppSettings.Settings[AuthorizationServerKeyName];
          }
              
          return new Uri(setting.Value); 
        }

        private static void WriteSecretToDisk(string secret, string secretPath, string serviceAccount)
        {
            // The folder may not exist yet on first registration.
            if (!Directory.Exists(secretPath))
            {
              Directory.CreateDirectory(secretPath);
            }

            // The folder and the idp.tmp and idp.sec names must match those in DeleteSecretFiles.
            using (var secretHandler = new SecretHandler(new FileSecretProvider(secretPath, "idp.tmp", "idp.sec")))
            {
              // Lets the app pool account read, write, append to and delete the secret file and
              // read its permissions, without rights to change permissions or take ownership.
              const FileSystemRights Rights =
                FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData |
                FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes |
                FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.Delete |
                FileSystemRights.ReadPermissions;
              var accessRule = new FileSystemAccessRule(serviceAccount, Rights, AccessControlType.Allow);

              // The secret string is stored as its UTF-8 bytes.
              secretHandler.WriteSecret(System.Text.Encoding.UTF8.GetBytes(secret), accessRule);
            }
        }

        private static string ReadClientIdFromConfig(string configFileName)
        {
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFileName }, ConfigurationUserLevel.None);

            var setting = config.AppSettings.Settings[ClientRegistrationKeyName];
            if (setting == null)
            {
              // Upgrade support for IIS that does not yet contain the registration id
              AddOrUpdateAppSettings(ClientRegistrationKeyName, "", config);
              setting = config.AppSettings.Settings[ClientRegistrationKeyName];
            }
              
            var rnd = Guid.NewGuid();
            // An empty id, including one just added for an older config, is replaced by a fresh
            // GUID and saved, so the first run creates the id that later runs reuse.
            if (string.IsNullOrEmpty(setting.Value))
            {
                AddOrUpdateAppSettings(ClientRegistrationKeyName, rnd.ToString(), config);
            }

            Guid clientId;
            // The id is returned as the parsed GUID in its standard hyphenated form; any non-GUID
            // text stops registration with RegistrationFailedException.
            if (Guid.TryParse(setting.Value, out clientId))
            {
                return clientId.ToString();
            }

            throw new RegistrationFailedException("The management server configuration file contains an invalid registration id.");
        }

        private static void WriteAddressToConfig(string configFileName, string authorizationServerAddress)
        {
          // Reopens the file so the save starts from what earlier steps already wrote to disk,
          // changing only the address key.
          var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFileName }, ConfigurationUserLevel.None);

          AddOrUpdateAppSettings(AuthorizationServerKeyName, authorizationServerAddress, config);
        }

        /// <summary>
        /// Adds the key when absent, otherwise overwrites its value, then saves at once so a later
        /// reopen of the same file sees the change.
        /// </summary>
        private static void AddOrUpdateAppSettings(string key, string value, Configuration openMappedExeConfiguration)
        {
          KeyValueConfigurationCollection settings = openMappedExeConfiguration.AppSettings.Settings;
          if (settings[key] == null)
          {
              settings.Add(key, value);
          }
          else
          {
              settings[key].Value = value;
          }

          // Modified mode writes back only the settings that changed.
          openMappedExeConfiguration.Save(ConfigurationSaveMode.Modified);
        }

        public void CleanupIisManagementService()
        {
          DeleteSecretFiles(Path.Combine(OemResources.Instance.Server.CommonApplicationDataFolder, "IIS", "ManagementServer"));
        }

        public void CleanupReportService()
        {
          DeleteSecretFiles(OemResources.Instance.ReportWebServer.CommonApplicationDataFolder);
        }

        /// <summary>
        /// Removes both the temporary and the permanent secret file, named as in WriteSecretToDisk.
        /// </summary>
        private static void DeleteSecretFiles(string secretFolder)
        {
          var provider = new FileSecretProvider(secretFolder, "idp.tmp", "idp.sec");
          provider.DeleteTempSecret();
          provider.DeletePermSecret();
        }
    }
}
