/*
 * Static accessors for the reporting plugin's settings, read from the application's appSettings,
 * the registry and OEM resource data. Most properties read their source on every access and throw
 * InvalidOperationException when a required value is missing or cannot be parsed. WebSitePort and
 * AuthorizationServerUri fall back to defaults in some cases, and ServerLogFolder is computed once
 * and kept in a static field.
 */
using Microsoft.Win32;
using System;
using System.Configuration;
using System.IO;

namespace VideoOS.Reporting.Web.Plugin.Settings
{
    class ConfigSettings
    {
        static string _serverInstallRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\VideoOS\Installation\Server";
        static int _webSitePort = Int32.MinValue;

        public static int WebSitePort
        {
            get
            {
                if (_webSitePort == Int32.MinValue)
                {
                    // Registry.GetValue returns null when the key does not exist, which gives port
                    // 80. If the key exists but has no WebSitePort value, the string.Empty default
                    // comes back, fails TryParse and throws. A stored value of 8080 returns 8080.
                    object value = Registry.GetValue(
                        _serverInstallRegistryKey,
                        "WebSitePort",
                        string.Empty);
                    if (value == null)
                        return 80;

                    int port;                    
                    if (Int32.TryParse(value.ToString(), out port))
                    {
                        return port;
                    }
                    
                    throw new InvalidOperationException("App setting '" + _serverInstallRegistryKey + "\\WebSitePort' is missing or empty.");
                }
                return _webSitePort;
            }
        }

        public static bool Secure 
        { 
            get 
            {                 
                // Worked out from AuthorizationServerUri on each call, so with the built-in http
                // fallback it is false.
                return AuthorizationServerUri.Scheme == Uri.UriSchemeHttps;
            } 
        }

        public static Uri AuthorizationServerUri
        {
            get
            {
                // A missing or empty setting falls back to a local http endpoint. A malformed
                // value makes the Uri constructor throw UriFormatException.
                string result = ConfigurationManager.AppSettings.Get("AuthorizationServerUri");
                if (string.IsNullOrEmpty(result))
                {
                    // Fall back to default.
                    result = "http://localhost:80/IDP";
                }

                return new Uri(result);
            }

        }

        public static Guid ClientRegistrationId
        {
            get
            {
                Guid result;
                // Guid.TryParse fails on a missing setting as well as on malformed text, and both
                // cases throw.
                if (Guid.TryParse(ConfigurationManager.AppSettings.Get("ClientRegistrationId"), out result))
                {
                    return result;
                }

                throw new InvalidOperationException("App setting 'ClientRegistrationId' is missing or could not be converted to an Int32.");
            }
        }
        
        public static int DataCollectorSampleFrequenceInSec
        {
            get
            {
                int value;
                // This and the next three numeric settings are parsed the same way. Values are not
                // range-checked, so zero or negative numbers are returned as they are.
                if (Int32.TryParse(ConfigurationManager.AppSettings["VideoOS.Reporting.Web.Plugin.DataCollector.SampleFrequenceInSec"], out value))
                {
                    return value;
                }

                throw new InvalidOperationException("App setting 'VideoOS.Reporting.Web.Plugin.DataCollector.SampleFrequenceInSec' is missing or could not be converted to an Int32.");
            }
        }

        public static int LiveDataCacheEntryLifetimeInSec
        {
            get
            {
                int value;
                if (Int32.TryParse(ConfigurationManager.AppSettings["VideoOS.Reporting.Web.Plugin.LiveData.CacheEntryLifetimeInSec"], out value))
                {
                    return value;
                }

                throw new InvalidOperationException("App setting 'VideoOS.Reporting.Web.Plugin.LiveData.CacheEntryLifetimeInSec' is missing or could not be converted to an Int32.");
            }
        }

        public static int AuthorizationCacheEntryLifetimeInSec
        {
            get
            {
                int value;
                if (Int32.TryParse(ConfigurationManager.AppSettings["VideoOS.Reporting.Web.Plugin.Authorization.CacheEntryLifetimeInSec"], out value))
                {
                    return value;
                }

                throw new InvalidOperationException("App setting 'VideoOS.Reporting.Web.Plugin.Authorization.CacheEntryLifetimeInSec' is missing or could not be converted to an Int32.");
            }
        }

        public static int AuthenticationCookieLifetimeInDays
        {
            get
            {
                int value;
                if (Int32.TryParse(ConfigurationManager.AppSettings["VideoOS.Reporting.Web.Plugin.Security.AuthenticationCookieLifetimeInDays"], out value))
                {
                    return value;
                }

                throw new InvalidOperationException("App setting 'VideoOS.Reporting.Web.Plugin.Security.AuthenticationCookieLifetimeInDays' is missing or could not be converted to an Int32.");
            }
        }

        /// <summary>
        /// Stays null until ServerLogFolder first succeeds, and is then shared by all callers
        /// without synchronization.
        /// </summary>
        static string _serverLogFolder = null;

        public static string ServerLogFolder
        {
            get 
            {
                // Built once as CommonApplicationData, then the OEM CompanyName, then the OEM
                // LoggingDir. If the OEM data yields a null name, Path.Combine throws and the
                // field stays null, so the next access tries again.
                if (_serverLogFolder == null)
                {
                    // Get static data
                    string lastPartOfPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    OEMSettings oemSettings = new OEMSettings();
                    _serverLogFolder = Path.Combine(Path.Combine(lastPartOfPath,
                        oemSettings.CompanyName), oemSettings.LoggingDir);
                }
                return _serverLogFolder;
            }
        }

        public static string DebugLogFileName
        {
            get
            {
                // The two string settings are only checked for being missing or empty, and their
                // content is returned unchecked.
                string value = ConfigurationManager.AppSettings["VideoOS.Reporting.Web.Plugin.DebugLogFileName"];
                if (string.IsNullOrEmpty(value))
                {
                    throw new InvalidOperationException("App setting 'VideoOS.Reporting.Web.Plugin.DebugLogFileName' is missing.");
                }
                return value;
            }
        }

        public static string WinEventLogSourceName
        {
            get
            {
                string value = ConfigurationManager.AppSettings["VideoOS.Reporting.Web.Plugin.WinEventLogSourceName"];
                if (string.IsNullOrEmpty(value))
                {
                    throw new InvalidOperationException("App setting 'VideoOS.Reporting.Web.Plugin.WinEventLogSourceName' is missing or empty.");
                }
                return value;
            }
        }
    }
}
