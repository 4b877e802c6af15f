/*
 * Static install and uninstall helpers for the Recorder service. The web API port is read from
 * RecorderConfig.xml in the recorder common data folder, falling back to 9001. That port is used
 * both to delete the HTTP.sys settings and to open a firewall rule covering one port per instance.
 * SetAccountData turns SERVICEUSER and SERVICEACCOUNT into ACCOUNTTYPE, BUILTINACCOUNTNAME or
 * ACCOUNTNAME, and an optional decrypted Password, all written back into the shared parameters
 * dictionary. CreateSecureFolderAndSetPermissions reads those keys, so it must run after
 * SetAccountData. The uninstall helpers log their failures instead of throwing. The one exception
 * is RemoveFirewallRule, which catches only FirewallException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.Integration;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Configuration;
using VideoOS.Installer.Logging;
using VideoOS.Installer.RecorderPlugins;
using VideoOS.Installer.ServerConfigurator;
using VideoOS.Installer.MSI;
using VideoOS.Utilities.Cryptography;
using VideoOS.Utilities.Windows.Http;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    public static class RecorderConfiguration
    {
        /// <summary>
        /// Builds the HTTP.sys settings for the recorder API app id from the configured port and
        /// the instance count, then deletes them. After the null check, any failure is logged and
        /// swallowed, including a missing key, an unparsable count or an unreadable config file.
        /// </summary>
        public static void RemoveWebApiServiceConfiguration(Dictionary<string, string> installParameters)
        {
            if (installParameters == null)
            {
                throw new ArgumentNullException("installParameters");
            }

            LogManager.Write("RemoveWebApiServiceConfiguration(). Starting...");

            try
            {
                // Uses int.Parse with the invariant culture, so a missing or non-numeric
                // NUMBEROFINSTANCES throws here. The catch below turns that into a log entry.
                int numberOfInstances = int.Parse(installParameters["NUMBEROFINSTANCES"], System.Globalization.CultureInfo.InvariantCulture);
                // Uses the same port lookup as CreateFirewallRule, so the removal targets the same
                // base port the firewall rule was built from.
                int port = GetPortFromConfigFile();
                
                VideoOS.CertificateRegistration.Common.HttpSysSettings httpSysSettings = new VideoOS.CertificateRegistration.Common.HttpSysSettings(WellKnownAppIds.RecorderApiService, (ushort)port, numberOfInstances);
                httpSysSettings.DeleteSettings();

                LogManager.Write("RemoveWebApiServiceConfiguration(). Done !");
            }
            catch (Exception ex)
            {
                LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RemoveWebApiServiceConfiguration(). Exception occurred.\r\nException: {0}", ex));
            }
        }

        /// <summary>
        /// Always removes the recorder server endpoint, the image server endpoint and the recorder
        /// client endpoint. It adds the failover server and client endpoints only when isFailover
        /// is true. All of these share one try block, so the first failure skips the rest and is
        /// only logged.
        /// </summary>
        internal static void RemoveCertificateRegistrationAndPersistData(bool isFailover)
        {
            try
            {
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveServerEndpointInstalled(ServerConfiguratorData.RecorderServerId);
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveServerEndpointInstalled(ServerConfiguratorData.ImageServerServerId);
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveClientEndpointInstalled(ServerConfiguratorData.RecorderClientId);

                if (isFailover)
                {
                    ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveServerEndpointInstalled(ServerConfiguratorData.FailoverServerId);
                    ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveClientEndpointInstalled(ServerConfiguratorData.FailoverClientId);
                }
            }
            catch (Exception ex)
            {
                LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RemoveCertificateRegistration(). Error occurred. {0}{1}", Environment.NewLine, ex));
            }
        }

        /// <summary>
        /// Deletes the temporary secret first and then the permanent one. Both come from the
        /// recorder common application data folder. If the first delete throws, the second is
        /// skipped, and the error is logged rather than raised.
        /// </summary>
        public static void RemoveIdentityProviderSecret()
        {
            LogManager.Write("Remove Authorization Server SecretFile: Started...");
            try
            {
                var secretProvider = new FileSecretProvider(OemResources.Instance.Recorder.CommonApplicationDataFolder, "idp.tmp", "idp.sec");
                secretProvider.DeleteTempSecret();
                secretProvider.DeletePermSecret();
            }
            catch (Exception e)
            {
                LogManager.Write("Failed to delete Authorization Server secret during uninstallation", e.ToString(), System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Returns the integer at /recorderconfig/webapi/port. It returns 9001 when the file or the
        /// node is absent. Malformed XML or non-integer node text throws, and that exception goes
        /// to the caller.
        /// </summary>
        internal static int GetPortFromConfigFile()
        {
            const int defaultPort = 9001; // fallback

            string configFilePath = GetConfigFilePath();
            if (File.Exists(configFilePath))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(configFilePath);

                var navigator = xmlDocument.CreateNavigator();

                // The XPath is absolute and case-sensitive, so the document's root element must be
                // exactly recorderconfig.
                var portNavigator = navigator.CreateNavigator().SelectSingleNode("/recorderconfig/webapi/port");

                if (portNavigator != null)
                    return portNavigator.ValueAsInt;
            }

            return defaultPort;
        }

        
        /// <summary>
        /// The file name is fixed, and the folder comes from the OEM recorder resources. This is
        /// the same folder that holds the identity provider secret files.
        /// </summary>
        private static string GetConfigFilePath()
        {
            const string configFilename = "RecorderConfig.xml";
            return Path.Combine(VideoOS.Common.Integration.OemResources.Instance.Recorder.CommonApplicationDataFolder, configFilename);
        }

        /// <summary>
        /// Sets the account data
        /// </summary>
        /// <param name="parameters">Parameters dictionary</param>
        internal static void SetAccountData(Dictionary<string, string> parameters)
        {
            // Both SERVICEUSER and SERVICEACCOUNT are read with the indexer, so logging throws
            // KeyNotFoundException if either key is missing.
            LogManager.Write("SetAccountData(): Starting...");
            LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "SetAccountData(): SERVICEUSER= {0}", parameters["SERVICEUSER"]));
            // The check below is an ordinal, case-sensitive comparison. Only the exact text
            // "false" selects the built-in branch, while "False" or any other value is treated as
            // a user account.
            LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "SetAccountData(): SERVICEACCOUNT= {0}", parameters["SERVICEACCOUNT"]));

            // A built in account 
            if (parameters["SERVICEUSER"] == "false")
            {
                // ACCOUNTTYPE is stored as the text "false" or "true".
                // CreateSecureFolderAndSetPermissions later compares it to "true" ignoring case.
                parameters["ACCOUNTTYPE"] = "false";

                // Set build-in accounts in local language
                string localSystemAccount = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null).Translate(typeof(NTAccount)).Value;
                // Each SID is translated to a full account name before the comparisons below,
                // which ignore case. SERVICEACCOUNT must match the whole translated name. If it
                // matches none of the three, BUILTINACCOUNTNAME is left unset, and a later lookup
                // of that key throws.
                string networkServiceAccount = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null).Translate(typeof(NTAccount)).Value;
                string localServiceAccount = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null).Translate(typeof(NTAccount)).Value;

                // Each built-in account gets its own BUILTINACCOUNTNAME value.
                if (parameters["SERVICEACCOUNT"].Equals(networkServiceAccount, StringComparison.OrdinalIgnoreCase))
                {
                    parameters["BUILTINACCOUNTNAME"] = "networkservice";
                }
                else if (parameters["SERVICEACCOUNT"].Equals(localSystemAccount, StringComparison.OrdinalIgnoreCase))
                {
                    parameters["BUILTINACCOUNTNAME"] = "localsystem";
                }
                else if (parameters["SERVICEACCOUNT"].Equals(localServiceAccount, StringComparison.OrdinalIgnoreCase))
                {
                    parameters["BUILTINACCOUNTNAME"] = "localservice";
                }
            }
            // A defined user account
            else
            {
                // For a user account the account name is copied unchanged from SERVICEACCOUNT.
                // CreateSecureFolderAndSetPermissions grants rights to the value stored under
                // ACCOUNTNAME.
                parameters["ACCOUNTTYPE"] = "true";
                parameters["ACCOUNTNAME"] = parameters["SERVICEACCOUNT"];
                // Decryption is skipped whenever REMOVE holds a non-empty value. In that case no
                // Password entry is added.
                if ((false == parameters.ContainsKey("REMOVE")) || string.IsNullOrEmpty(parameters["REMOVE"]))
                {
                    DecryptPassword(parameters);
                }
            }
        }

        /// <summary>
        /// Adds a Password entry only when ENCRYPTEDPASSWORD is present and non-empty. If the key
        /// is missing or empty, the dictionary is left unchanged.
        /// </summary>
        private static void DecryptPassword(Dictionary<string, string> parameters)
        {
            if (parameters.ContainsKey("ENCRYPTEDPASSWORD"))
            {
                string encryptedPassword = parameters["ENCRYPTEDPASSWORD"];
                if (string.IsNullOrEmpty(encryptedPassword))
                {
                    // When password isn't set for service account.
                }
                else
                {
                    var decryptedPassword = Common.Utilities.EncryptHelper.DecryptPassword(encryptedPassword, true);
                    parameters["Password"] = decryptedPassword;
                }
            }
        }

        /// <summary>
        /// The create and remove methods share this one name, so removal finds the rule that
        /// creation added.
        /// </summary>
        private const string firewallRuleName = "VideoOS.Recorder.Service.WebApiPorts";
        /// <summary>
        /// Only FirewallException is caught and logged as a warning. Any other exception from
        /// FirewallHelper reaches the caller.
        /// </summary>
        public static void RemoveFirewallRule()
        {
            LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Remove firewall rule '{0}'", firewallRuleName));
            try
            {
                FirewallHelper.RemoveRule(firewallRuleName);
            }
            catch (FirewallException firewallException)
            {
                LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Could not remove firewall rule '{0}': {1}", firewallRuleName, firewallException.Message), System.Diagnostics.TraceEventType.Warning);
            }
        }

        public static void CreateFirewallRule(Dictionary<string, string> installParameters)
        {
            if (installParameters == null)
            {
                throw new ArgumentNullException("installParameters");
            }

            LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Create firewall rule '{0}'", firewallRuleName));

            // A value that fails TryParse falls back to a single instance. A key that is missing
            // still throws in the indexer.
            bool parsed = int.TryParse(installParameters["NUMBEROFINSTANCES"], out var numberOfInstances);
            numberOfInstances = parsed ? numberOfInstances : 1;

            // GetPortFromConfigFile runs outside the try below. A config file that cannot be
            // parsed therefore throws out of this method instead of being logged.
            int port = GetPortFromConfigFile(); 
            List<int> ports = new List<int>();
            // Instances use consecutive ports starting at the configured one. For example, port
            // 9001 with 3 instances gives 9001, 9002 and 9003. A count of 0 or less leaves the
            // list empty.
            for (int i = 0; i < numberOfInstances; i++)
            {
                ports.Add(port + i);
            }
            try
            {
                FirewallHelper.CreateRule(firewallRuleName, ports.ToArray());
            }
            catch (FirewallException firewallException)
            {
                LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Could not create firewall rule '{0}': {1}", firewallRuleName, firewallException.Message), System.Diagnostics.TraceEventType.Warning);
            }
        }

        /// <summary>
        /// Returns true only when both the previous install's VERSION_MAJOR and VERSION_MINOR parse
        /// and form a version below 20.2. For example, 20.1 gives true, while 20.2 and 21.0 give
        /// false.
        /// </summary>
        public static bool IsVersionWithOldEncryptionImplementation()
        {
            try
            {
                // When OldInstallInfo is null or the key is absent, the null-conditional chain
                // yields null and TryParse fails below. A duplicate key makes SingleOrDefault
                // throw, and the catch turns that into false.
                var majorVersion = VideoOS.Installer.Manager.InstallerManager.Instance.OldInstallInfo?.InstallEnvironment.Parameters.SingleOrDefault(x => x.Key == "VERSION_MAJOR")?.Value;
                var minorVersion = VideoOS.Installer.Manager.InstallerManager.Instance.OldInstallInfo?.InstallEnvironment.Parameters.SingleOrDefault(x => x.Key == "VERSION_MINOR")?.Value;

                // NumberStyles.None accepts digits only, so a sign or surrounding whitespace makes
                // the parse fail and the method return false.
                if (int.TryParse(majorVersion, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out int parsedMajorVersion) &&
                    int.TryParse(minorVersion, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out int parsedMinorVersion))
                {
                    var oldVersion = new Version(parsedMajorVersion, parsedMinorVersion);
                    if (oldVersion < new Version(20, 2))
                    {
                        return true;
                    }
                }
                else
                {
                    LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "IsVersionWithOldEncryptionImplementation. Unable to get existing version", Array.Empty<object>()));
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "IsVersionWithOldEncryptionImplementation. Exception occurred.\r\nException: {0}", ex));
                return false;
            }

            return false;
        }

        public static void CreateSecureFolderAndSetPermissions(Dictionary<string, string> installParameters, bool isFailover)
        {
            if (installParameters == null)
            {
                throw new ArgumentNullException("installParameters");
            }

            // These keys are the ones written by SetAccountData, so that method has to run first
            // or the indexers throw. BUILTINACCOUNTNAME holds a short name such as "localsystem".
            bool isUserAccount = installParameters["ACCOUNTTYPE"].Equals("true", StringComparison.OrdinalIgnoreCase);
            string accountName = isUserAccount ? installParameters["ACCOUNTNAME"] : installParameters["BUILTINACCOUNTNAME"];

            // The first list is given to the service account named above. The second list,
            // FullControl only, is passed as the built-in admin rights.
            List<FileSystemRights> userAccountRights = new List<FileSystemRights>
            {
                FileSystemRights.DeleteSubdirectoriesAndFiles, FileSystemRights.Delete, 
                FileSystemRights.Read, FileSystemRights.Write, 
                FileSystemRights.Synchronize
            };
            
            List<FileSystemRights> builtInAdminRights = new List<FileSystemRights>
            {
                FileSystemRights.FullControl
            };

            if (!isFailover)
            {
                // Read only on the recorder path. A failover install never needs NUMBEROFINSTANCES
                // here, while a recorder install throws if it is missing or not numeric.
                int numberOfOInstines = int.Parse(installParameters["NUMBEROFINSTANCES"], System.Globalization.CultureInfo.InvariantCulture);
                
                if (!Directory.Exists(OemResources.Instance.Recorder.SecureDataFolder))
                {
                    Directory.CreateDirectory(OemResources.Instance.Recorder.SecureDataFolder);
                }
                // The main recorder SecureDataFolder serves instance 0. Extra instances get their
                // own folders under InstancesFolder.
                SetPermissionsToSecureFolder(OemResources.Instance.Recorder.SecureDataFolder, isUserAccount, accountName, userAccountRights, builtInAdminRights);

                if (numberOfOInstines > 1)
                {
                    // Folders are numbered from 1. For example, 3 instances give the main folder
                    // plus InstancesFolder\1\<SecureFolderName> and
                    // InstancesFolder\2\<SecureFolderName>.
                    for (int i = 1; i < numberOfOInstines; i++)
                    {
                        string secureFolderPath = Path.Combine(OemResources.Instance.Recorder.InstancesFolder, i.ToString(System.Globalization.CultureInfo.InvariantCulture), OemResources.Instance.Recorder.SecureFolderName);
                        if (!Directory.Exists(secureFolderPath))
                        {
                            // CreateDirectory also creates the numbered instance folder if it does
                            // not exist yet.
                            Directory.CreateDirectory(secureFolderPath);
                        }

                        SetPermissionsToSecureFolder(secureFolderPath, isUserAccount, accountName, userAccountRights, builtInAdminRights);
                    }
                }
            }
            else
            {
                // A failover install secures only its own single folder, whatever the instance
                // count.
                if (!Directory.Exists(OemResources.Instance.FailoverServer.SecureDataFolder))
                {
                    Directory.CreateDirectory(OemResources.Instance.FailoverServer.SecureDataFolder);
                }

                SetPermissionsToSecureFolder(OemResources.Instance.FailoverServer.SecureDataFolder, isUserAccount, accountName, userAccountRights, builtInAdminRights);
            }
        }

        private static void SetPermissionsToSecureFolder(string secureFolderPath, bool isUserAccount, string accountName, List<FileSystemRights> userAccountRights, List<FileSystemRights> builtInAdminRights)
        {
            // OBS: Do not change the AccessControl.InheritanceOption.AllSubdirectoriesAndFiles var!
            // Recordings might get broken on upgrades or other places where the inheritance isn't correct

            AccessControlUpdater accUpdater = new AccessControlUpdater(secureFolderPath);
            // Called once per secure folder, each time with a new updater bound to that path and
            // the same account and rights lists.
            accUpdater.SetDirectoryAccessControl(isUserAccount, accountName, userAccountRights, builtInAdminRights, AccessControlUpdater.InheritanceOption.AllSubdirectoriesAndFiles);
        }
    }
}
