using System;
using System.Configuration;
using VideoOS.SCH.Base;
using VideoOS.SCH.Services.Business.Definitions.Custom;
namespace VideoOS.SCH.Services.DataAccess
{
    /// <summary>
    /// This class provides access to the SCH Services configuration.
    /// </summary>
    public class ConfigSettings
    {
        #region SCH Configuration

        /// <summary>
        /// Gets the company name associated with this ServiceChannel installation. 
        /// </summary>
        public static string CompanyName
        {
            get
            {
                // Delegates to OemResources, so the value is whatever that singleton holds;
                // nothing is read from the app settings here.
                return OemResources.Instance.CompanyName;
            }
        }

        /// <summary>
        /// Gets the application name.
        /// </summary>
        /// <remarks>
        /// This is typically used by diagnostics applications and/or Windows event logging infrastructure to distinguish
        /// which application raised the exception or event.
        /// </remarks>
        public static string ApplicationName
        {
            get
            {
                return OemResources.Instance.ApplicationName;
            }
        }

        /// <summary>
        /// Gets the base installation directory.
        /// </summary>
        public static string InstallDirectory
        {
            get
            {
                return OemResources.Instance.ServiceChannelInstallDir;
            }
        }

        /// <summary>
        /// Gets the session timeout value in seconds.
        /// </summary>
        public static int SCHSessionTimeoutSecs
        {
            // The setting is read and parsed again on every access; nothing is cached, so an
            // edited config file value is seen once the settings are reloaded.
            get
            {
                int value;
                // int.TryParse accepts a leading sign and surrounding whitespace, so negative
                // values and zero pass unchecked; a missing key gives null, which fails the parse
                // and throws.
                if(int.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.SCHSessionTimeoutSecs"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.SCHSessionTimeoutSecs" + "' is missing or could not be converted to an Int32.");
                }     
            }
        }

        /// <summary>
        /// Gets the maximum number of milliseconds to wait for responses.
        /// </summary>
        public static int MaxNoofMillisecsToWaitForMessages
        {
            // Same pattern as the other integer settings: a missing or non-numeric value throws
            // rather than falling back to a default.
            get
            {
                int value;
                if (int.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.MaxNoofMillisecsToWaitForMessages"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.MaxNoofMillisecsToWaitForMessages" + "' is missing or could not be converted to an Int32.");
                }
            }
        }

        /// <summary>
        /// Gets the service channel data storage type.
        /// </summary>
        public static AppDataStorageType AppDataStorageType
        {
            get
            {
                string dsType = ConfigurationManager.AppSettings["VideoOS.SCH.Services.AppDataStorageType"];
                // Both a missing key (null) and an empty value are rejected here, before the
                // switch, so the switch only ever sees a non-empty string.
                if (dsType == null || dsType.Length == 0)
                {
                    throw new ServiceChannelException("App setting '" +"VideoOS.SCH.Services.AppDataStorageType" + "' is missing or empty.");
                }
                // The match is exact and case-sensitive: "sqlserver" or " SQLServer" falls through
                // to the default branch and throws.
                switch (dsType)
                {
                    case "InMemory": return AppDataStorageType.InMemory;
                    case "SQLServer": return AppDataStorageType.SQLServer;
                    default:
                        throw new ServiceChannelException("Invalid configuration value for the Service Channel data storage type: '" + dsType + "'.");

                }
            }
        }

        /// <summary>
        /// Gets the SQL Server connection string.
        /// </summary>
        public static string SQLServerConnectionString
        {
            get
            {
                string connString = ConfigurationManager.AppSettings["VideoOS.SCH.Services.DataAccess.SQLServer.ConnectionString"];
                // Only presence is checked; the connection string's content is not validated until
                // a connection is opened with it.
                if (string.IsNullOrEmpty(connString))
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.DataAccess.SQLServer.ConnectionString" + "' is missing or empty.");
                }
                return connString;                
            }
        }

        /// <summary>
        /// Gets a value indicating whether the type of application messages must be enforced or not.
        /// </summary>
        public static bool MessageTypeEnforced
        {
            get
            {
                bool value;
                // bool.TryParse accepts "true" or "false" in any letter case, with surrounding
                // whitespace; values such as "1", "0" or "yes" are rejected and cause the
                // exception below.
                if (bool.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.Data.MessageTypeEnforced"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.Data.MessageTypeEnforced" +
                                                "' is missing or could not be converted to a Boolean.");
                }
            }
        }


        /// <summary>
        /// Gets the maximum allowed size of response data (in number of bytes).
        /// </summary>
        public static int MaxResponseDataSize
        {
            get
            {
                int value;
                // The value is returned as configured; no lower or upper bound is enforced, so
                // zero or a negative size passes through to callers.
                if (int.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.Interfaces.Web.MaxResponseDataSize"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.Interfaces.Web.MaxResponseDataSize" + "' is missing or could not be converted to an Int32.");
                }
            }
        }

        /// <summary>
        /// Gets the recommended message checking interval (in milliseconds).
        /// </summary>
        /// <remarks>
        /// If the recommended interval is too small it might impact the performance of the application.
        /// However, when responses are required promptly the interval must be sufficiently small not to degrade performance of the application.
        /// </remarks>
        public static int RecommendedMsgChkIntervalMs
        {
            get
            {
                int value;
                // No minimum is enforced, so a very small or zero interval is returned as is.
                if (int.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.Interfaces.Web.RecommendedMsgChkIntervalMs"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.Interfaces.Web.RecommendedMsgChkIntervalInMs" +
                                                "' is missing or could not be converted to an Int32.");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Web-based client interface session message indicators will be used or not.
        /// </summary>
        public static bool SessionMsgIndicatorUsed
        {
            get
            {
                bool value;
                // Missing or non-Boolean values throw instead of defaulting to false.
                if (bool.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.SessionMsgIndicatorUsed"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.SessionMsgIndicatorUsed" +
                                                "' is missing or could not be converted to a Boolean.");
                }
            }
        }

        /// <summary>
        /// Gets the interval in seconds at which delete of expired sessions job should be run.
        /// </summary>
        public static int DeleteExpiredSessionsJobIntervalSecs
        {
            get
            {
                int value;
                // Interval in seconds; zero and negative values are not rejected here.
                if (int.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.BatchJobs.DeleteExpiredSessionsJobIntervalSecs"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.BatchJobs.DeleteExpiredSessionsJobIntervalSecs" + "' is missing or could not be converted to an Int32.");
                }
            }
        }

        /// <summary>
        /// Gets the interval in seconds at which delete of non-session messages job should be run.
        /// </summary>
        public static int DeleteNonSessionMessagesIntervalSecs
        {
            get
            {
                int value;
                // Interval in seconds; as with the other job intervals, only the parse is checked.
                if (int.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.BatchJobs.DeleteNonSessionMessagesIntervalSecs"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.BatchJobs.DeleteNonSessionMessagesIntervalSecs" + "' is missing or could not be converted to an Int32.");
                }
            }
        }

        /// <summary>
        /// Gets the interval in seconds at which service registrations job should be run.
        /// </summary>
        public static int ServiceRegistrationIntervalSecs
        {
            get
            {
                int value;
                // Interval in seconds; as with the other job intervals, only the parse is checked.
                if (int.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.BatchJobs.ServiceRegistrationIntervalSecs"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.BatchJobs.ServiceRegistrationIntervalSecs" + "' is missing or could not be converted to an Int32.");
                }
            }
        }

        /// <summary>
        /// Gets the interval in milliseconds at which session indicators should be updated.
        /// </summary>
        public static int SessionMsgIndicatorUpdateIntervalMs
        {
            get
            {
                int value;
                // This interval is in milliseconds, unlike the other job intervals, which are in
                // seconds.
                if (int.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.BatchJobs.SessionMsgIndicatorUpdateIntervalMs"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.BatchJobs.SessionMsgIndicatorUpdateIntervalMs" + "' is missing or could not be converted to an Int32.");
                }
            }
        }

        /// <summary>
        /// Gets the source name for SCH Windows event logs.
        /// </summary>
        public static string WinEventLogSourceName
        {
            get
            {
                string name = ConfigurationManager.AppSettings["VideoOS.SCH.WinEventLogSourceName"];
                // An empty name is treated the same as a missing key and throws.
                if (string.IsNullOrEmpty(name))
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.WinEventLogSourceName" + "' is missing or empty.");
                }
                return name;
            }
        }

        /// <summary>
        /// Gets a value indicating whether message contents will be logged or not.
        /// </summary>
        public static bool MessageLogEnabled
        {
            get
            {
                bool value;
                if (bool.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.Services.MessageLogEnabled"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.Services.MessageLogEnabled" +
                                                "' is missing or could not be converted to a Boolean.");
                }
            }
        }

        /// <summary>
        /// Gets the name of the file where message contents will be logged.
        /// </summary>
        public static string MessageLogFileName
        {
            get
            {
                // Unlike the other settings, this one is not checked: a missing key returns null
                // and an empty value returns an empty string, and callers must handle both.
                return ConfigurationManager.AppSettings["VideoOS.SCH.Services.MessageLogFileName"];
            }
        }

        /// <summary>
        /// Gets the timeout value in seconds of the SCH Server communication service (proxy).
        /// </summary>
        public static int ServerCommandServiceTimeout
        {
            get
            {
                int value;
                // The value is in seconds per the summary; missing or non-integer values throw.
                if (int.TryParse(ConfigurationManager.AppSettings["VideoOS.SCH.ServerCommandServiceTimeout"], out value))
                {
                    return value;
                }
                else
                {
                    throw new ServiceChannelException("App setting '" + "VideoOS.SCH.ServerCommandServiceTimeout" + "' is missing or could not be converted to an Int32.");
                }
            }
        }
        #endregion

        #region Identity Token Cache

        /// <summary>
        /// Gets the entry lifetime in seconds for identity token cache entries.
        /// </summary>
        public static int IdentityTokenCacheEntryLifetimeInSeconds
        {
            get
            {
                // Hard-coded, not read from configuration: entries live for 120 seconds, or two
                // minutes.
                return 120;
            }
        }

        /// <summary>
        /// Gets the purge interval in seconds for identity token cache.
        /// </summary>
        public static int IdentityTokenCachePurgeIntervalInSeconds
        {
            get
            {
                // Hard-coded, not read from configuration: the purge runs every 300 seconds, or
                // five minutes.
                return 300;
            }
        }

        /// <summary>
        /// Gets the time limit in seconds after which an identity token cache entry which is not active might be removed.
        /// </summary>
        public static int IdentityTokenCacheInactiveTimeLimitInSeconds
        {
            get
            {
                // Hard-coded at 300 seconds, the same value as the purge interval, so an inactive
                // entry can survive up to roughly two purge cycles before removal.
                return 300;
            }
        }
        #endregion
    }
}
