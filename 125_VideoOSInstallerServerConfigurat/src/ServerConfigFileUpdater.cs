/*
 * Installs or upgrades the server's ServerConfig.xml and reads its web API port.
 * CreateUpdateConfigFile copies the packaged ServerConfig.xml from beside the executing assembly
 * to the installed path when no installed file exists. Otherwise it merges the installed file with
 * the packaged one through XmlUpdater and a Rules object chosen by version, using two working
 * files in the common application data folder. In both cases it then writes the product version
 * into the file and sets the file's access control list for the service account. For files older
 * than 11.0 it first copies the client token timeout into the management server Web.config.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Xml;
using VideoOS.Common.Integration;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;
using OemConfig = VideoOS.Common.Integration.OemResources;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    /// <summary>
    /// Raised when creating, upgrading or finishing the installed configuration file fails, with
    /// the original error kept as the inner exception. The protected constructor lets it be
    /// deserialized, as the Serializable attribute needs.
    /// </summary>
    [Serializable]
    public class ServerConfigFileUpdaterFailedException : Exception
    {
        public ServerConfigFileUpdaterFailedException() { }
        public ServerConfigFileUpdaterFailedException(string message) : base(message) { }
        public ServerConfigFileUpdaterFailedException(string message, Exception inner) : base(message, inner) { }
        protected ServerConfigFileUpdaterFailedException(
  System.Runtime.Serialization.SerializationInfo info,
  System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public static class ServerConfigFileUpdater
    {
        /// <summary>
        /// Account given access to the file when the UserAccount parameter is not "True".
        /// </summary>
        const string NetworkServerAccountName = "networkservice";

        /// <summary>
        /// serverParameters must hold UserAccount, and also AccountName when UserAccount is true.
        /// DestinationDir is read only when the installed file is older than 11.0. A missing key
        /// throws KeyNotFoundException, which the surrounding try blocks wrap.
        /// </summary>
        internal static void CreateUpdateConfigFile(Dictionary<ServerParameters, string> serverParameters)
        {
            var newDataConfigFileName = "ServerConfig.xml";
            var installDataFolder = OemConfig.Instance.Server.CommonApplicationDataFolder;
            var newConfigFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), newDataConfigFileName);

            // Configuration file on the target system. Update is required if the file already exists.
            var installedConfigPath = OemConfig.Instance.Server.ConfigFilePath;

            LogManager.Write("CreateUpdateConfigFile(): Starting...");

            // A fresh install takes the packaged file unchanged; only the version stamp and access
            // control below are applied to it.
            if (!File.Exists(installedConfigPath))
            {

                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "CreateUpdateConfigFile(): File {0} does not exist, creating new file ", installedConfigPath));
                try
                {
                    if (!Directory.Exists(installDataFolder))
                        Directory.CreateDirectory(installDataFolder);

                    // Copy without overwrite is enough here, because the target was just found not
                    // to exist.
                    File.Copy(newConfigFilePath, installedConfigPath);
                }
                catch (Exception ex)
                {
                    throw new ServerConfigFileUpdaterFailedException("CreateUpdateConfigFile(): File copy failed", ex);
                }

                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "CreateUpdateConfigFile(): File created, no need for update"));
            }
            else
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "CreateUpdateConfigFile(): File {0} exists, starting ServerConfig.xml upgrade", installedConfigPath));
                try
                {
                    // These two working files may remain from an earlier attempt, so File.Copy below
                    // overwrites.
                    var tmpConfigpath = Path.Combine(installDataFolder, "NewServerConfig.xml");
                    var resultConfigpath = Path.Combine(installDataFolder, "result.xml");

                    File.Copy(newConfigFilePath, tmpConfigpath, true);


                    // Creates a new instance for VersionRule chain of which the last successor is EmptyRules that ends the chain. 
                    var versionRuleChain = new Rules[] { new EmptyRules() };

                    // adding the successors chain
                    for (int i = 1; i < versionRuleChain.Length; i++)
                    {
                        // Links each rule to the one after it; with the single EmptyRules entry
                        // the loop body does not run.
                        Rules currRule = versionRuleChain[i - 1];
                        Rules nextRule = versionRuleChain[i];
                        currRule.SetSuccessor(nextRule);
                    }

                    // Version.Parse throws on a missing or malformed version string, and inside
                    // this try that becomes ServerConfigFileUpdaterFailedException.
                    var currentVersion = Version.Parse(ConfigXmlUtilities.GetVersionOfConfigFile(installedConfigPath));
                    // Pre upgrade updates

                    // For versions before 11.0, copy the client token timeout from ServerConfig.xml
                    // to the management server Web.config
                    if (currentVersion.CompareTo(new Version(11, 0)) < 0)
                    {
                        UpgradeClientTokenTimout(serverParameters[ServerParameters.DestinationDir], installedConfigPath);
                    }

                    if (currentVersion.CompareTo(new Version(13, 2)) < 0)
                    {
                        LogManager.Write(string.Format(CultureInfo.InvariantCulture, "UpgradeXmlFile(): Upgrading from a version that requires remoting to communicate to the recording server. The support has been discontinued and the recording server should be upgraded to a newer version"));
                    }

                    // Default ending rule - take the last available rule, its empty.
                    Rules versionRule = versionRuleChain.Last();

                    // for the found version get the appropriate rule, the loop should iterate and return the first result
                    foreach (Rules rule in versionRuleChain)
                    {
                        // Takes the first rule whose ConfigurationFileVersion is newer than the
                        // installed file, so the chain must be in ascending version order. If no
                        // rule is newer, the last rule stays selected. For a file at 12.0, a rule
                        // at 12.0 is skipped and a rule at 13.0 is taken.
                        if (currentVersion < rule.ConfigurationFileVersion)
                        {
                            versionRule = rule;
                            break;
                        }
                    }

                    // Xml update using the found set of rules
                    XmlUpdater.UpdateXmlFiles(installedConfigPath, tmpConfigpath, resultConfigpath, versionRule);
                    
                    // File.Move fails when its destination exists, so the installed file is
                    // deleted first; until the move completes, no installed file is present.
                    File.Delete(installedConfigPath);
                    File.Delete(tmpConfigpath);
                    File.Move(resultConfigpath, installedConfigPath);

                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "UpgradeXmlFile(): File {0} upgraded!", installedConfigPath));
                }
                catch (Exception ex)
                {
                    throw new ServerConfigFileUpdaterFailedException("Exception occurred while upgrading", ex);
                }
                
            }

            // Runs after both a fresh copy and an upgrade, so every run leaves the file with the
            // current product version and access rules.
            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "UpgradeXmlFile(): Updating non upgradable parts of {0}", installedConfigPath));

            try
            {
                var productBuildVersion = OemConfig.Instance.App.Version;

                // Update VersionElement value
                ConfigXmlUtilities.UpdateConfigFileVersion(installedConfigPath, productBuildVersion);

                // Any value other than "True" in any letter case, an empty one included, selects
                // the network service account.
                var useUserAccount = serverParameters[ServerParameters.UserAccount].Equals(Boolean.TrueString, StringComparison.OrdinalIgnoreCase);
                var accountName = useUserAccount ? serverParameters[ServerParameters.AccountName] : NetworkServerAccountName;

                // Setup Access Control list for file
                var accessControlUpdater = new AccessControlUpdater(installedConfigPath);
                accessControlUpdater.SetFileAccessControl(useUserAccount, accountName);

                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "CreateUpdateConfigFile(): Updating non upgradable parts of {0} Done!", installedConfigPath));

            }
            catch (ConfigXmlParseVersionFailedException)
            {
                // A version parse failure from ConfigXmlUtilities passes through unwrapped so
                // callers can tell it apart; every other exception is wrapped.
                throw;
            }
            catch (Exception ex)
            {
                throw new ServerConfigFileUpdaterFailedException("Exception occurred while updating non upgradable parts", ex);
            }
        }

        /// <summary>
        /// Copies the client token timeout from the installed ServerConfig.xml into Web.config
        /// under installLocation\IIS\ManagementServer.
        /// </summary>
        private static void UpgradeClientTokenTimout(string installLocation, string installedConfigPath)
        {
            var clientTokenTimoutMinutes = ConfigXmlUtilities.GetClientTokenTimeout(installedConfigPath);

            UpdateManagementWebConfig(Path.Combine(installLocation, "IIS", "ManagementServer"), clientTokenTimoutMinutes);
        }

        private static void UpdateManagementWebConfig(string managementServerFolder, string ClientTokenTimoutMinutes)
        {
            string webConfigFile = Path.Combine(managementServerFolder, "Web.config");

            XmlDocument webConfig = null;
            // Make sure file is not readonly, if it is then change the attribute to normal
            FileAttributes attr = File.GetAttributes(webConfigFile);
            // The read-only flag is cleared so that Save below can write the file; setting Normal
            // also drops any other attributes the file had.
            if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                File.SetAttributes(webConfigFile, FileAttributes.Normal);

            // Update Web.config file
            webConfig = new XmlDocument();
            webConfig.Load(webConfigFile);
            // Every appSettings add entry whose key matches ClientTokenTimoutMinutes, ignoring
            // case, gets the new value. If no entry matches, no value changes, but the file is
            // still saved.
            foreach (XmlNode settings in webConfig.DocumentElement.SelectNodes("appSettings/add"))
            {
                if (settings.Attributes.GetNamedItem("key").Value.Equals("ClientTokenTimoutMinutes", StringComparison.OrdinalIgnoreCase))
                {
                    settings.Attributes.GetNamedItem("value").Value = ClientTokenTimoutMinutes;
                }
            }

            webConfig.Save(webConfigFile);
        }

        /// <summary>
        /// Returns the WebApiConfig/Port text of the installed ServerConfig.xml, or of the packaged
        /// copy beside the assembly when none is installed, and "9000" when the element is absent.
        /// The installed path here is the common application data folder joined with the file name.
        /// </summary>
        public static string GetPortFromConfigFile()
        {
            var port = "9000";
            var newDataConfigFileName = "ServerConfig.xml";
            var installDataFolder = OemConfig.Instance.Server.CommonApplicationDataFolder;
            var newConfigFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), newDataConfigFileName);
            var installedConfigPath = Path.Combine(installDataFolder, newDataConfigFileName);
            var serverConfig = new XmlDocument();
            if (File.Exists(installedConfigPath))
            {
                serverConfig.Load(installedConfigPath);
            }
            else
            {
                serverConfig.Load(newConfigFilePath);
            }

            var navigator = serverConfig.CreateNavigator().CreateNavigator();
            // The XPath is absolute, so the root element must be named server.
            var iterator = navigator.SelectSingleNode("/server/WebApiConfig/Port");
            if (iterator != null)
            {
                port = iterator.Value;
            }

            return port;
        }
    }
}
