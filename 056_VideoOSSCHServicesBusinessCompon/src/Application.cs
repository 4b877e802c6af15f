using System;
using System.IO;
using System.Linq;
using VideoOS.SCH.Services.DataAccess;

namespace VideoOS.SCH.Services.Business.Components
{
    /// <summary>
    /// Contains all application level functionallity.
    /// </summary>
    public class Application
    {
        #region Enumerations

        /// <summary>
        /// Defines the features provided by the services
        /// </summary>
        public enum ServiceFeature
        {
            /// <summary>
            /// No features 0
            /// Note: Missing in the original specification. Added. Try to keep it in order.
            /// </summary>
            NoPermissionFeature = 0,
            /// <summary>
            /// Create messages 1
            /// </summary>
            CreateMessages = 1,          
            /// <summary>
            /// Begin session 2
            /// </summary>
            BeginSession = 2,
            /// <summary>
            /// End session 3
            /// </summary>
            EndSession = 3,
            /// <summary>
            /// Add message watch 4
            /// </summary>
            AddMessageWatch = 4,
            /// <summary>
            /// Add match expressions 5
            /// </summary>
            AddMatchExpressions = 5,
            /// <summary>
            /// Remove message watch 6
            /// </summary>
            RemoveMessageWatch = 6,
            /// <summary>
            /// Remove match expressions 7
            /// </summary>
            RemoveMatchExpressions = 7,
            /// <summary>
            /// Clear message watchers 8
            /// </summary>
            ClearMessageWatchers = 8,
            /// <summary>
            /// Check for messages 9
            /// </summary>
            CheckForMessages = 9,
            /// <summary>
            /// Get Connected clients 10
            /// </summary>
            GetConnectedClients = 10,
            /// <summary>
            /// Get all match operators 11
            /// </summary>
            GetAllMatchOperators = 11,
            /// <summary>
            /// Diagnosis ping 12
            /// </summary>
            DiagnosisPing = 12,            
            /// <summary>
            /// Diagnosis get server info 13
            /// </summary>
            DiagnosisGetServerInfo = 13,            
            /// <summary>
            /// Diagnosis get server app data 14
            /// </summary>
            DiagnosisGetServerAppData = 14,            
            /// <summary>
            /// Diagnosis get identity token cache data 15
            /// </summary>
            DiagnosisGetIdentityTokenCacheData = 15,           
            /// <summary>
            /// Diagnosis get identities 16
            /// </summary>
            DiagnosisGetIdentities = 16,          
            /// <summary>
            /// Diagnosis get process details 17
            /// </summary>
            DiagnosisGetProcessDetails = 17,           
            /// <summary>
            /// Diagnosis get assembly info 18
            /// </summary>
            DiagnosisGetAssemblyInfo = 18,            
            /// <summary>
            /// Diagnosis get config settings 19
            /// </summary>
            DiagnosisGetConfigSettings = 19,         
            /// <summary>
            /// Diagnosis test text logger 20
            /// </summary>
            DiagnosisTestTextLogger = 20,            
            /// <summary>
            /// Diagnosis test win event logger 21
            /// </summary>
            DiagnosisTestWindowsEventLogger = 21,
            /// <summary>
            /// Diagnosis clear cache identity token 22
            /// </summary>
            DiagnosisClearIdentityTokenCache = 22,
            /// <summary>
            /// Batch session cleanup 23
            /// </summary>
            BatchSessionCleanup = 23,
            /// <summary>
            /// Batch message cleanup 24
            /// </summary>
            BatchMessageCleanup = 24,
            /// <summary>
            /// Batch get BatchJobDefinitions 25
            /// </summary>
            BatchGetBatchJobDefinitions = 25,
            /// <summary>
            /// ServiceChannel register service 26
            /// </summary>
            BatchRegisterThisServiceChannel = 26,
            /// <summary>
            /// Diagnosis getting info related to the session message indicator 27
            /// </summary>
            DiagnosisGetSessionMsgIndicatorData = 27
        }

        #endregion Enumerations

        #region Constants

        /// <summary>
        /// Name of this DRARIVEL components logging group for external logging (EasyLogger)
        /// </summary>
        public const string ServerLogConfigName = "ServiceChannelServerLog";

        /// <summary>
        /// Folder for LogFiles.
        /// </summary>
        public static string ServerLogFolder
        {
            // Rebuilt on every read as <CommonApplicationData>\<CompanyName>\<InstallDirectory>.
            // Path.Combine throws if either setting is null. A rooted setting replaces everything
            // before it in the path.
            get { return Path.Combine(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), ConfigSettings.CompanyName), ConfigSettings.InstallDirectory); }            
        }

        /// <summary>
        /// Replace folder token with reference to the service instance _bin directory
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static string ReplaceFolderToken(string fileName)
        {
            string returnedFileName = fileName;
            // Only a leading tilde counts as the folder token. A tilde anywhere else, or a name
            // without one, is returned unchanged. The only caller never passes null or empty here.
            if (returnedFileName.IndexOf("~") == 0)
            {
                // Strip away the ~ and \ from the string
                returnedFileName = returnedFileName.TrimStart(new System.Char[] { '~' }).TrimStart(new System.Char[] { '\\' });
                // For example, the default name becomes
                // <ServerLogFolder>\Logs\ServiceChannelMessages_%yyMMdd_HH%.log. The %yyMMdd_HH%
                // pattern is passed through untouched.
                returnedFileName = Path.Combine(ServerLogFolder, returnedFileName);
            }
            // Paths given without the token stay absolute or relative exactly as configured.
            return returnedFileName;
        }

        /// <summary>
        /// Gets the message log file name including full path to the file.
        /// </summary>
        /// <returns></returns>
        public static string GetMessageLogFileName()
        {
            string fileName = ConfigSettings.MessageLogFileName;

            // A missing or empty setting falls back to the default, so ReplaceFolderToken never
            // receives null.
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = MessageLogFileNameDefault;
            }

            // The default begins with the tilde, so unless overridden the log lands under
            // ServerLogFolder.
            return ReplaceFolderToken(fileName);
        }

        /// <summary>
        /// Indicates if the message logging is enabled
        /// </summary>
        /// <returns>true if logging is enabled, false if logging is disabled</returns>
        public static bool MessageLogEnabled
        {
            get
            {
                // Read from configuration on every access; nothing is cached here.
                return ConfigSettings.MessageLogEnabled;
            }
        }

        /// <summary>
        /// Default log file.
        /// </summary>
        public const string MessageLogFileNameDefault = @"~\Logs\ServiceChannelMessages_%yyMMdd_HH%.log";

        /// <summary>
        /// The maximum length of the message type
        /// </summary>
        public const int MaxMsgTypeNameLength = 30;

        /// <summary>
        /// The maximum length of message data value
        /// </summary>
        public const int MaxMsgDataValueLength = 50;

        /// <summary>
        /// The maximum length of message data key
        /// </summary>
        public const int MaxMsgDataKeyLength = 25;

        /// <summary>
        /// The maximum length of customer name
        /// </summary>
        public const int MaxSessionClientNameLength = 50;

        /// <summary>
        /// The maximum length of user name
        /// </summary>
        public const int MaxSessionClientUserNameLength = 50;

        #endregion Constants

        #region Methods

        /// <summary>
        /// Get the event source name (for Window Event Log logging)
        /// </summary>
        /// <returns></returns>
        public static string EventSourceName
        {
            get
            {                
                return ConfigSettings.WinEventLogSourceName;
            }
        }

        /// <summary>
        /// Gets the name of this service host instance (computer)
        /// </summary>
        /// <returns>The name of this VideoOS.SCH service host server</returns> 
        public static string GetServerName()
        {
            // Batch job names are prefixed with this value, so each host keeps its own job status
            // rows.
            return System.Environment.MachineName;
        }

        #endregion Methods
    }
}
