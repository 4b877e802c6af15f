/*
 * Prepares the identity provider's configuration under the product's IIS\IDP folder.
 * EnsureOldIdpAppSettingsValues places or merges appsettings.json, using the copy shipped next to
 * the executing assembly as the template. ConfigureIdpSettings then points NLog.config at a log
 * folder under the common application data directory and rewrites the IdentityProviderSettings
 * Authority in appsettings.json. The appsettings.json file must already exist before
 * ConfigureIdpSettings runs, otherwise it throws.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Newtonsoft.Json;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Common.Integration;
using static System.FormattableString;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    internal class IdpConfigUpdater
    {
        private const string AppSettingsFile = "appsettings.json";

        /// <summary>
        /// Ensures that any old properties added in a new build are added to the appsettings.json
        /// </summary>
        /// <param name="installDir">Installation directory</param>
        public static void EnsureOldIdpAppSettingsValues(string installDir)
        {
            // The template is looked up beside the running assembly, not in the install directory.
            var installerAppSettingsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), AppSettingsFile);

            if (!File.Exists(installerAppSettingsPath))
            {
                throw new ServerConfiguratorFailedException(Invariant($"Could not find the required file {installerAppSettingsPath}!"));
            }

            var productAppSettingsPath = Path.Combine(installDir, @"IIS\IDP", AppSettingsFile);

            // On a first install the template is copied whole; otherwise merging is delegated to
            // AppSettingsHelper.
            if (!File.Exists(productAppSettingsPath))
            {
                File.Copy(installerAppSettingsPath, productAppSettingsPath);
                return;
            }

            AppSettingsHelper.EnsureOldAppSettingsValues(productAppSettingsPath, installerAppSettingsPath, AppSettingsFile);
        }

        /// <summary>
        /// Configures the IDP settings.
        /// </summary>
        /// <param name="serverParameters">The server parameters.</param>
        /// <param name="newIdpAddress">The new idp address.</param>
        internal static void ConfigureIdpSettings(Dictionary<ServerParameters, string> serverParameters, System.Uri newIdpAddress)
        {
            // For example, this builds CommonApplicationData\<company name>\IDP\Logs, with the
            // company name taken from OemResources.
            string logPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            logPath = Path.Combine(logPath, OemResources.Instance.App.CompanyName);
            logPath = Path.Combine(logPath, @"IDP\Logs");

            // The NLog folder comes from the IisFolder parameter, while appsettings.json is found
            // under DestinationDir\IIS\IDP.
            UpdateIdentityServerConfig(Path.Combine(serverParameters[ServerParameters.IisFolder], "IDP"), logPath);
            UpdateAppSettingsIdentityProvider(newIdpAddress, serverParameters[ServerParameters.DestinationDir]);
        }

        /// <summary>
        /// Update NLog.config with internalLogFile and logDirectory
        /// </summary>
        /// <param name="identityServerFolder">installation folder of IDP</param>
        /// <param name="logPath">Log path destination</param>
        private static void UpdateIdentityServerConfig(string identityServerFolder, string logPath)
        {
            var configFilePath = Path.Combine(identityServerFolder, "NLog.config");
            var doc = new XmlDocument();
            // Load throws when NLog.config is absent; nothing here catches it.
            doc.Load(configFilePath);
            // Both internalLogFile and logDirectory receive the same directory path.
            var att = doc.DocumentElement.GetAttributeNode("internalLogFile");
            if (att != null)
            {
                att.Value = logPath;
            }

            // Only the first variable element named logDirectory is changed, and elements without
            // a name attribute are skipped; the match must carry a value attribute.
            var variableNode = doc.GetElementsByTagName("variable").Cast<XmlNode>().Where(a => a.Attributes["name"]?.Value.ToString() == "logDirectory").FirstOrDefault();

            if (variableNode != null)
            {
                variableNode.Attributes["value"].Value = logPath;
            }

            doc.Save(configFilePath);
        }

        /// <summary>
        /// Update appsettings.json with new IdentityProvider
        /// </summary>
        /// <param name="address">address</param>
        /// <param name="destinationDir"></param>
        private static void UpdateAppSettingsIdentityProvider(System.Uri address, string destinationDir)
        {
            string identityProviderConfigfile = Path.Combine(destinationDir, @"IIS\IDP", AppSettingsFile);
            string externalAuthority = string.Empty;
            // The lookup result is ignored, so a missing AUTHORITY leaves the value empty and
            // falls back to the file.
            GlobalData.TryGetValue("AUTHORITY", out externalAuthority);
            if (File.Exists(identityProviderConfigfile))
            {
                try
                {
                    dynamic appsettings = JsonConvert.DeserializeObject(File.ReadAllText(identityProviderConfigfile));
                    // An AUTHORITY value from GlobalData takes precedence over the Authority
                    // already stored in the file.
                    string url = !string.IsNullOrEmpty(externalAuthority) ? externalAuthority : appsettings["IdentityProviderSettings"]["Authority"];
                    // The value is null when no external authority exists and the file's Authority
                    // is absent or null, so only the new address is formatted.
                    if (url == null)
                    {
                        appsettings["IdentityProviderSettings"]["Authority"] = IdpUriParser.FormatAuthority(address);
                    }
                    else
                    {
                        appsettings["IdentityProviderSettings"]["Authority"] = IdpUriParser.FormatAuthority(address, url.ToString());
                    }

                    // The whole document is serialized again with indentation, not just the
                    // changed key.
                    string content = JsonConvert.SerializeObject(appsettings, Newtonsoft.Json.Formatting.Indented);
                    File.WriteAllText(identityProviderConfigfile, content);
                }
                catch (System.Exception ex)
                {
                    // Failures during this update, including a missing IdentityProviderSettings
                    // section, are wrapped with the original as the inner exception.
                    throw new ServerConfiguratorFailedException("Updating Authorization Server config failed", ex);
                }
            }
            else
            {
                // A missing appsettings.json fails here, with its path in the message.
                throw new ServerConfiguratorFailedException(string.Format(CultureInfo.InvariantCulture, "The configuration file of the Authorization Server service could not be found {0}", identityProviderConfigfile));
            }
        }
    }
}
