/*
 * Holds the shared constants and helper routines of the failover configurator. These cover folder
 * and module names, a probe that a certificate authority answers over HTTPS with a given security
 * code, license and installation checks, identity provider address building, the local fully
 * qualified host name and the cluster virtual address. Paths resolve below ProductLocationHelper's
 * directories, and the module is chosen by whether the external-SQL module folder exists.
 * RunConfigurationStepsAsync drives a built list of steps in order, logging each one and stopping
 * at the first failure unless errors are ignored. Async variants wrap the synchronous checks in
 * Task.Factory.StartNew.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;
using VideoOS.Utilities.Validation;

namespace VideoOS.Server.Failover.Configurator
{
    public static class FailoverConfigurationHelper
    {
        /// <summary>
        /// Folder below FailoverServerDirectory whose presence CheckIfFailoverIsInstalled takes as
        /// proof of installation.
        /// </summary>
        public const string ScriptsFolderName = "scripts";
        public const string SafekitFolderName = "safekit";
        
        public const string HelpTopicId = "fms_managementserverfailoverexplained";

        /// <summary>
        /// Module names fill the {0} slot of RelativeModulePath and RelativeModuleSettingsPath; the
        /// NoSql name selects the external-SQL layout.
        /// </summary>
        public const string ModuleName = "videoos";
        public const string ModuleNameNoSql = "videoosnosql";

        public const string IdpSettingsFileName = "appsettings.json";
        public const string RelativeModuleSettingsPath = @"safekit\modules\{0}\conf\userconfig.xml";
        public const string RelativeModulePath = @"safekit\modules\{0}\";
    
        public const string PrimaryNodeName = "node1";
        public const string SecondaryNodeName = "node2";
        
        public const string DesktopShortcutIconName = @"MsFailoverWebConsole.ico";
        public const string MsFailoverLogName = "ManagementServerFailover";

        /// <summary>
        /// Maps the probe result to a wizard message. An empty string means success, a 401 means
        /// the security code was rejected, and no response or any other status gives the
        /// no-connection text. Each failure is logged with the host.
        /// </summary>
        public static async Task<string> ValidateCertificateAuthorityConnection(ILog logger, string machineFqdn, string securityCode)
        {
            var response = await CheckHttpsConnectionToCertificateAuthorityAsync(machineFqdn, securityCode);
            // The null-conditional makes a missing response select the null case instead of
            // throwing.
            switch (response?.StatusCode)
            {
                case HttpStatusCode.OK:
                    return string.Empty;
            
                case HttpStatusCode.Unauthorized:
                    logger.LogError("Connection with Certificate Authority on {0} failed - wrong security code.", machineFqdn);
                    return Properties.Resources.FailoverWizardForm_SecurityCodeValidation_Error;
            
                case null:
                    logger.LogError("Connection with Certificate Authority on {0} failed. Unknown error", machineFqdn);
                    return Properties.Resources.FailoverWizardForm_NoConnection_Error;

                default:
                    logger.LogError("Connection with Certificate Authority on {0} failed. Status code {1} ({2}).", machineFqdn, response.StatusCode, response.StatusDescription);
                    return Properties.Resources.FailoverWizardForm_NoConnection_Error;
            }
        }
        
        public static async Task<HttpWebResponse> CheckHttpsConnectionToCertificateAuthorityAsync(string machineFqdn, string securityCode)
        {
            return await Task.Factory.StartNew(() =>
            {
                var builder = new UriBuilder("https", machineFqdn, 9001);
                var webRequest = WebRequest.CreateHttp(builder.ToString());
                webRequest.Credentials = new NetworkCredential("CA_admin", securityCode);
                webRequest.Method = "GET";

                webRequest.ServerCertificateValidationCallback +=
                    (sender, certificate, chain, sslPolicyErrors) => true;
                try
                {
                    return webRequest.GetResponse() as HttpWebResponse;
                }
                catch (WebException e)
                {
                    // Error statuses such as 401 arrive as a WebException; its Response is handed
                    // back so the caller can read the status code.
                    return e.Response as HttpWebResponse;
                }
            });
        }

        /// <summary>
        /// Passes empty callbacks, so only the boolean is used: false covers not licensed,
        /// unauthorized access and any VmoException alike.
        /// </summary>
        public static bool CheckIfFeatureIsLicensed(IServerAccess serverAccess)
        {
            return LicenseChecker.CheckIfFailoverFeatureIsLicensed(
                serverAccess: serverAccess, 
                onNotLicensed: () => { }, 
                onUnauthorizedAccess: () => { }, 
                onVmoException: _ => { });
        }

        public static async Task<bool> CheckIfFeatureIsLicensedAsync(IServerAccess serverAccess)
        {
            return await Task.Factory.StartNew(() => CheckIfFeatureIsLicensed(serverAccess));
        }

        /// <summary>
        /// Installation is judged only by the scripts folder existing under the failover server
        /// directory.
        /// </summary>
        public static bool CheckIfFailoverIsInstalled()
        {
            return Directory.Exists(Path.Combine(ProductLocationHelper.FailoverServerDirectory, ScriptsFolderName));
        }
        
        public static async Task<bool> CheckIfFailoverIsInstalledAsync()
        {
            return await Task.Factory.StartNew(() => CheckIfFailoverIsInstalled());
        }

        /// <summary>
        /// Reads the identity provider's appsettings.json on every access. It returns Authority as
        /// an absolute URI, or null when Authority is missing or not absolute; a missing file
        /// surfaces as an exception from File.ReadAllText.
        /// </summary>
        public static Uri IdpUri
        {
            get
            {
                string idpSettingsPath = Path.Combine(ProductLocationHelper.IdpDirectory, IdpSettingsFileName);
                var idpConfig = IdpConfiguration.Load(idpSettingsPath);

                if (!Uri.TryCreate(idpConfig.IdentityProviderSettings.Authority, UriKind.Absolute, out Uri uri))
                {
                    return null;
                }
                return uri;
            }
        }

        public static string ConstructIdpAddress(Uri idpUri, string targetHostName)
        {
            var uriScheme = idpUri?.Scheme;
            var idpPort = idpUri?.Port;
            var idpAddress = new Uri(string.Format(CultureInfo.InvariantCulture, "{0}://{1}:{2}", uriScheme, targetHostName, idpPort));

            return idpAddress.ToString();
        }

        /// <summary>
        /// Appends the machine's DNS domain unless the host name already ends with it, compared
        /// case-sensitively; for example, host a with domain b.c gives a.b.c. With no domain
        /// configured, the bare host name is returned.
        /// </summary>
        public static string LocalFqdn
        {
            get
            {
                string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                string hostName = Dns.GetHostName();

                if (!string.IsNullOrWhiteSpace(domain) && !hostName.EndsWith(domain, StringComparison.Ordinal))
                {
                    hostName += "." + domain;
                }
                return hostName;
            }
        }
        
        internal static bool RunConfigurationSteps(IConfigurationBuilder stepsBuilder, ILog logger, bool ignoreErrors)
        {
            return RunConfigurationStepsAsync(stepsBuilder, logger, ignoreErrors).Result;
        }
        
        /// <summary>
        /// Builds the step list once and awaits each step before starting the next. It returns true
        /// when all steps ran or ignoreErrors let failures pass, and false at the first failure
        /// otherwise. Exceptions from Build itself are not caught here.
        /// </summary>
        internal static async Task<bool> RunConfigurationStepsAsync(IConfigurationBuilder stepsBuilder, ILog logger, bool ignoreErrors)
        {
            var steps = stepsBuilder.Build();

            foreach (var step in steps)
            {
                try
                {
                    logger.LogInfo("Running step {0}...", step.GetType().Name);
                    await step.ExecuteAsync();
                }
                catch (ScriptErrorException e)
                {
                    // A ScriptErrorException may carry several errors; their messages are joined
                    // with newlines into one log entry, and a null error or exception contributes
                    // an empty line.
                    string errorString = string.Empty;
                    foreach (var error in e.Errors)
                    {
                        var exceptionMessage = error?.Exception?.Message;
                        errorString += exceptionMessage + "\n";
                    }
                    logger.LogError(errorString);
                    if (!ignoreErrors)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    logger.LogError(e.GetType().Name + " occured during RunConfigurationStepsAsync: " + e.Message);
                    if (!ignoreErrors)
                    {
                        return false;
                    }
                }
                finally
                {
                    // Runs even when a failure returns early, so every started step gets a
                    // matching Finished entry.
                    logger.LogInfo("Finished step {0}.", step.GetType().Name);
                }
            }
            return true;
        }
        
        /// <summary>
        /// Log manager hook that moves the Filename and Archive settings of File logs under the
        /// common application data folder; other log types and keys are left untouched.
        /// </summary>
        public static void LogManagerOnModifyLogParameter(object sender, LogManager.LogInitializeParameterEventArgs e)
        {
            if (e == null)
                return;

            if (e.LogType != "File")
                return;

            if (e.Key != "Filename" && e.Key != "Archive")
                return;
            
            string filename = (string) e.Value2;

            // Example: ~/Logs/x.log becomes \Logs\x.log, which counts as rooted, so the leading
            // backslash is trimmed to Logs\x.log. Without the trim, Path.Combine would discard the
            // folder and keep the rooted path.
            filename = filename.Replace("~", "").Replace("/", "\\");

            if (Path.IsPathRooted(filename))
                filename = filename.TrimStart('\\');

            e.Value = Path.Combine(OemResources.Instance.Server.CommonApplicationDataFolder, filename);
        }
        
        /// <summary>
        /// The external-SQL setup is recognised solely by the safekit\modules\videoosnosql folder
        /// existing under the failover server directory.
        /// </summary>
        public static bool IsExternalSqlSetup()
        {
            return Directory.Exists(Path.Combine(ProductLocationHelper.FailoverServerDirectory, string.Format(CultureInfo.InvariantCulture, RelativeModulePath, ModuleNameNoSql)));
        }

        /// <summary>
        /// A Failover Cluster runs via a cluster IP address (vip).
        /// The Management Client can only connect to the Failover Server using that address as target address on the login page.
        /// This is because the certificate that needs to be pinned (to be able to connect via HTTPs) is based on that address too.
        /// We get the Cluster IP address from the local safekit module config if it exists.
        /// </summary>
        public static string ClusterIPAddress
        {
            get
            {
                // Picks the module whose userconfig.xml holds the address;
                // SafekitModuleConfiguration.Load throws when the virtual_addr node is missing.
                string moduleName = IsExternalSqlSetup() ? ModuleNameNoSql : ModuleName;
                string moduleSettingsPath = Path.Combine(ProductLocationHelper.FailoverServerDirectory, string.Format(CultureInfo.InvariantCulture, RelativeModuleSettingsPath, moduleName));
                var moduleSettings = SafekitModuleConfiguration.Load(moduleSettingsPath);
                return moduleSettings.VirtualAddress;
            }
        }
    }
}
