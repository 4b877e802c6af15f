using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.SCH.Services;
using VideoOS.SCH.Services.DataAccess;
using VideoOS.SCH.Services.DataAccess.Generic;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.SCH.Services.Business.Definitions.Custom.Contracts;
using VideoOS.SCH.Base;
using System.Globalization;
using System.Diagnostics;
using System.Management;
using System.Data.SqlClient;

namespace VideoOS.SCH.Services.Business.Components
{
    /// <summary>
    /// Diagnostics.
    /// </summary>
    public class Diagnostics
    {
        #region Public worker methods

        /// <summary>
        /// Client calls this method to check round trip function.
        /// </summary>
        /// <param name="pingText">Ping text for round trip.</param>
        /// <returns>String contains the original string plus stamp of machine and time.</returns>
        public string Ping(string pingText)
        {
            // The stamp is always UTC with a literal "GMT" suffix and invariant digits, so it
            // reads the same on any server culture.
            return pingText + " from " + Environment.MachineName + " @ " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss 'GMT'", CultureInfo.InvariantCulture);
        }

        #endregion Public worker methods

        #region Private worker methods


        /// <summary>
        /// Get OS uptime.
        /// </summary>
        /// <returns>Operating system uptime TimeSpan.</returns>
        private TimeSpan GetSystemUpTime()
        {
            try
            {
                using (ManagementClass mcOperatingSystem = new ManagementClass("Win32_OperatingSystem"))
                using (ManagementObjectCollection moCol = mcOperatingSystem.GetInstances())
                {
                    // Only the first instance is used. The loop body returns immediately.
                    foreach (ManagementObject moVal in moCol)
                    {
                        // A missing or null LastBootUpTime throws here and is swallowed by the
                        // catch, which yields the sentinel.
                        DateTime lastBootUp = ManagementDateTimeConverter.ToDateTime(moVal.Properties["LastBootUpTime"].Value.ToString());
                        DateTime currentTime = DateTime.Now;
                        // ManagementDateTimeConverter returns local time, so the boot time is
                        // subtracted from local Now rather than UtcNow to keep both sides in the
                        // same clock.
                        return currentTime.Subtract(lastBootUp);
                    }
                }
            }
            catch
            {
                //Ignore whatever failure occurred, the outer calling function will be able to cope.
            }
            // TimeSpan.MinValue is the sentinel for "no uptime". It is reported as a large
            // negative span rather than an empty string.
            return TimeSpan.MinValue;
        }

        /// <summary>
        /// Get the system boot time, this is currently a workaround implementation, because "System.DateTime.Now - System Uptime" does not give accurate system boot time.
        /// </summary>
        /// <param name="processName">Process name which is related to the system services.It can be system or services.exe.</param>
        /// <returns>System start date time.</returns>
        private static DateTime GetProcessStartTime(string processName)
        {
            using (ManagementClass processClass = new ManagementClass("Win32_Process"))
            using (ManagementObjectCollection processCollection = processClass.GetInstances())
            {
                foreach (ManagementObject obj in processCollection)
                {
                    // The process name is lowercased before comparing, so callers must pass
                    // processName in lower case. Processes without a CreationDate are skipped.
                    if (obj["Name"].ToString().ToLower() == processName && obj["CreationDate"] != null)
                        return ManagementDateTimeConverter.ToDateTime(obj["CreationDate"].ToString());
                }
            }
            // DateTime.MinValue means no matching process was found. GetSystemStartTime then tries
            // the next candidate.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Get system start time.
        /// </summary>
        /// <returns>A DateTime.</returns>
        private static DateTime GetSystemStartTime()
        {
            try
            {
                //The system and services.exe processes are started when the OS is loaded.
                DateTime sysTime = GetProcessStartTime("system");
                // "services.exe" is used only when no "system" process start time could be read.
                if (sysTime == DateTime.MinValue)
                    sysTime = GetProcessStartTime("services.exe");

                return sysTime;
            }
            catch
            {
                //Ignore whatever failure occurred, the outer calling function will be able to cope.
            }
            // Any WMI failure yields DateTime.MinValue. GetServerInfo then formats it as a year-1
            // date instead of failing.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Get system type.
        /// </summary>
        /// <returns>System Type.</returns>
        private string GetSystemType()
        {
            try
            {
                //Get physical computer.
                using (ManagementClass mcPC = new ManagementClass("Win32_ComputerSystem"))
                using (ManagementObjectCollection moCol = mcPC.GetInstances())
                {
                    foreach (ManagementObject moVal in moCol)
                    {
                        // The first Win32_ComputerSystem instance is taken. A null property throws
                        // and ends in the empty-string result.
                        return moVal.Properties["SystemType"].Value.ToString();
                    }
                }
            }
            catch { }
            return string.Empty;
        }


        /// <summary>
        /// Get OS total visible memory size.
        /// </summary>
        /// <returns>Total visible memory size in KB.</returns>
        private string GetOSTotalVisibleMemorySize()
        {
            try
            {
                //Get physical computer resource.
                using (ManagementClass mcOperatingSystem = new ManagementClass("Win32_OperatingSystem"))
                using (ManagementObjectCollection moCol = mcOperatingSystem.GetInstances())
                {
                    foreach (ManagementObject moVal in moCol)
                    {
                        UInt64 totalVisibleMemSize;
                        // An unparsable value breaks out of the loop and falls through to the
                        // empty-string result rather than throwing.
                        if (!UInt64.TryParse(moVal.Properties["TotalVisibleMemorySize"].Value.ToString(), out totalVisibleMemSize))
                            break;
                        // "#,#" adds thousands separators, for example 16777216 becomes
                        // "16,777,216". A value of 0 formats as an empty string.
                        return totalVisibleMemSize.ToString("#,#", CultureInfo.InvariantCulture);
                    }
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Get OS unused physical memory.
        /// </summary>
        /// <returns>Free physical memory in KB.</returns>
        private string GetOSFreePhysicalMemory()
        {
            try
            {
                //Get physical computer resource.
                using (ManagementClass mcOperatingSystem = new ManagementClass("Win32_OperatingSystem"))
                using (ManagementObjectCollection moCol = mcOperatingSystem.GetInstances())
                {
                    foreach (ManagementObject moVal in moCol)
                    {
                        UInt64 freePhysicalMem;
                        if (!UInt64.TryParse(moVal.Properties["FreePhysicalMemory"].Value.ToString(), out freePhysicalMem))
                            break;
                        // This uses the same format as the total memory size. 0 KB free would
                        // print as an empty string.
                        return freePhysicalMem.ToString("#,#", CultureInfo.InvariantCulture);
                    }
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Get OS status.
        /// Possible value: "Unknown","OK", "Error", "Degraded", "Pred Fail", "Starting", "Stopping", "Service", "Stressed", "NonRecover", "No Contact", "Lost Comm"
        /// </summary>
        /// <returns>OS status.</returns>
        private string GetOSStatus()
        {
            try
            {
                using (ManagementClass mcOperatingSystem = new ManagementClass("Win32_OperatingSystem"))
                using (ManagementObjectCollection moCol = mcOperatingSystem.GetInstances())
                {
                    foreach (ManagementObject moVal in moCol)
                    {
                        // This returns the first instance's status text. Failures produce an empty
                        // string, not "Unknown".
                        return moVal.Properties["Status"].Value.ToString();
                    }
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Get OS caption.
        /// </summary>
        /// <returns>OS caption.</returns>
        private string GetOSCaption()
        {
            try
            {
                using (ManagementClass mcOperatingSystem = new ManagementClass("Win32_OperatingSystem"))
                using (ManagementObjectCollection moCol = mcOperatingSystem.GetInstances())
                {
                    foreach (ManagementObject moVal in moCol)
                    {
                        return moVal.Properties["Caption"].Value.ToString();
                    }
                }
            }
            catch { }
            return string.Empty;
        }
        #endregion Private worker methods

        #region Methods - converting from business / internal representations to contract representations

        /// <summary>
        /// Method that performs data extract and calculation to produce a list of simple key value pairs with all the information of service.
        /// </summary>
        /// <param name="serverUtcDateTime">Output parameter for server's UTC DateTime.</param>
        /// <param name="serverTimeZone">Output parameter for server's time zone.</param>
        /// <param name="serverName">Output parameter for server's name.</param>
        /// <param name="osVersion">Output parameter for OS version.</param>
        /// <param name="clrRuntimeVersion">Output parameter for CLR runtime version.</param>
        /// <returns>Array of DiagSimpleKVPair which contain the overall server information of Service.</returns>
        public VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSimpleKVPair[] GetServerInfo(out DateTime serverUtcDateTime, out string serverTimeZone, out string serverName, out string osVersion, out string clrRuntimeVersion)
        {
            List<DiagSimpleKVPair> simpleKVPairs = new List<DiagSimpleKVPair>();
            serverName = Environment.MachineName;
            simpleKVPairs.Add(CreateSimpleKV("ServerName", serverName));
            serverUtcDateTime = System.DateTime.UtcNow;
            // Unlike the other timestamps in this class, this one carries no "GMT" suffix, and the
            // key name marks it as UTC instead.
            simpleKVPairs.Add(CreateSimpleKV("ServerUtcDateTime", serverUtcDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));

            DateTime now = System.DateTime.Now;
            // "zzz" gives the local offset from UTC with sign, hours and minutes, for example
            // "+02:00".
            serverTimeZone = now.ToString("zzz");
            simpleKVPairs.Add(CreateSimpleKV("ServerTimeZone", serverTimeZone));

            simpleKVPairs.Add(CreateSimpleKV("OSCaption", GetOSCaption()));
            // This is the runtime's view of the OS version. The WMI caption above is reported
            // separately and may name the edition instead.
            osVersion = Environment.OSVersion.VersionString;
            simpleKVPairs.Add(CreateSimpleKV("OSVersion", osVersion));

            clrRuntimeVersion = Environment.Version.ToString();
            simpleKVPairs.Add(CreateSimpleKV("CLRRuntimeVersion", clrRuntimeVersion));

            // The start time comes from WMI as local time and is converted to UTC so it matches
            // the "GMT" label.
            simpleKVPairs.Add(CreateSimpleKV("SystemStartTime", GetSystemStartTime().ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss 'GMT'", CultureInfo.InvariantCulture)));
            simpleKVPairs.Add(CreateSimpleKV("SystemUpTime", GetSystemUpTime().ToString()));

            simpleKVPairs.Add(CreateSimpleKV("SystemType", GetSystemType()));
            simpleKVPairs.Add(CreateSimpleKV("OSTotalVisibleMemorySize", GetOSTotalVisibleMemorySize()));
            simpleKVPairs.Add(CreateSimpleKV("OSFreePhysicalMemory", GetOSFreePhysicalMemory()));
            simpleKVPairs.Add(CreateSimpleKV("OSStatus", GetOSStatus()));

            return simpleKVPairs.ToArray();
        }

        /// <summary>
        /// Method that performs data extract to produce a list of simple key value pairs of current authenticated client/service identitie.
        /// </summary>
        /// <returns>Array of DiagSimpleKVPair which contains client or service windows identities.</returns>
        public VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSimpleKVPair[] GetIdentities()
        {
            List<DiagSimpleKVPair> simpleKVPairs = new List<DiagSimpleKVPair>();

            // Entries with a null value act as section headers. Each group of identity values
            // follows its header.
            simpleKVPairs.Add(CreateSimpleKV("[Service Channel ClientSecurityInfo]", null));
            simpleKVPairs.Add(CreateSimpleKV("schClientAuthType", ServiceContext.Current.ClientAuthenticationType.ToString()));
            simpleKVPairs.Add(CreateSimpleKV("schClientIsAnonymous", ServiceContext.Current.ClientIsAnonymous.ToString(CultureInfo.InvariantCulture)));
            simpleKVPairs.Add(CreateSimpleKV("schClientUserID", ServiceContext.Current.ClientUserID));
            simpleKVPairs.Add(CreateSimpleKV("schClientUserDomain", ServiceContext.Current.ClientUserDomain));

            simpleKVPairs.Add(CreateSimpleKV("[ServiceModel security]", null));
            // Outside a WCF operation there is no OperationContext, so only the header is emitted
            // for this section.
            if (System.ServiceModel.OperationContext.Current != null && System.ServiceModel.OperationContext.Current.ServiceSecurityContext != null)
            {
                simpleKVPairs.Add(CreateSimpleKV("SvcIsAnonymous", System.ServiceModel.OperationContext.Current.ServiceSecurityContext.IsAnonymous.ToString(CultureInfo.InvariantCulture)));
                if (System.ServiceModel.OperationContext.Current.ServiceSecurityContext.PrimaryIdentity != null)
                {
                    simpleKVPairs.Add(CreateSimpleKV("SvcPrimaryIdentityName", System.ServiceModel.OperationContext.Current.ServiceSecurityContext.PrimaryIdentity.Name));
                }
                if (System.ServiceModel.OperationContext.Current.ServiceSecurityContext.WindowsIdentity != null)
                {
                    simpleKVPairs.Add(CreateSimpleKV("SvcWindowsIdentityName", System.ServiceModel.OperationContext.Current.ServiceSecurityContext.WindowsIdentity.Name));
                }
            }

            simpleKVPairs.Add(CreateSimpleKV("[Windows identity]", null));
            // The process token identity is reported. Under impersonation this may differ from the
            // service account.
            if (System.Security.Principal.WindowsIdentity.GetCurrent() != null)
            {
                simpleKVPairs.Add(CreateSimpleKV("WindowsIdentityName", System.Security.Principal.WindowsIdentity.GetCurrent().Name));
            }

            simpleKVPairs.Add(CreateSimpleKV("[HttpContext]", null));
            // This section is filled only when the call arrives through the ASP.NET pipeline.
            // Otherwise only its header appears.
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Request != null)
            {
                simpleKVPairs.Add(CreateSimpleKV("HttpReq.UserHostName", System.Web.HttpContext.Current.Request.UserHostName));
                simpleKVPairs.Add(CreateSimpleKV("HttpReq.UserHostAddress", System.Web.HttpContext.Current.Request.UserHostAddress));
                simpleKVPairs.Add(CreateSimpleKV("HttpReq.IsAuthenticated", System.Web.HttpContext.Current.Request.IsAuthenticated.ToString(CultureInfo.InvariantCulture)));
                simpleKVPairs.Add(CreateSimpleKV("HttpReq.LogonUserIdentity.AuthenticationType", System.Web.HttpContext.Current.Request.LogonUserIdentity.AuthenticationType));
                simpleKVPairs.Add(CreateSimpleKV("HttpReq.LogonUserIdentity.IsAnonymous", System.Web.HttpContext.Current.Request.LogonUserIdentity.IsAnonymous.ToString(CultureInfo.InvariantCulture)));
                simpleKVPairs.Add(CreateSimpleKV("HttpReq.LogonUserIdentity.IsAuthenticated", System.Web.HttpContext.Current.Request.LogonUserIdentity.IsAuthenticated.ToString(CultureInfo.InvariantCulture)));
                simpleKVPairs.Add(CreateSimpleKV("HttpReq.LogonUserIdentity.IsGuest", System.Web.HttpContext.Current.Request.LogonUserIdentity.IsGuest.ToString(CultureInfo.InvariantCulture)));
                simpleKVPairs.Add(CreateSimpleKV("HttpReq.LogonUserIdentity.IsSystem", System.Web.HttpContext.Current.Request.LogonUserIdentity.IsSystem.ToString(CultureInfo.InvariantCulture)));
                simpleKVPairs.Add(CreateSimpleKV("HttpReq.LogonUserIdentity.Name", System.Web.HttpContext.Current.Request.LogonUserIdentity.Name));
            }

            simpleKVPairs.Add(CreateSimpleKV("[Thread principal]", null));
            // The thread identity is listed only when it has a non-empty name, so anonymous
            // principals are left out.
            if (System.Threading.Thread.CurrentPrincipal != null && System.Threading.Thread.CurrentPrincipal.Identity != null && !String.IsNullOrEmpty(System.Threading.Thread.CurrentPrincipal.Identity.Name))
            {
                simpleKVPairs.Add(CreateSimpleKV("ThreadIdentityName", System.Threading.Thread.CurrentPrincipal.Identity.Name));
            }

            return simpleKVPairs.ToArray();
        }

        /// <summary>
        /// Convert business dictionary into a list of simple key value pairs.
        /// </summary>
        /// <param name="busMessage">A Business Message.</param>
        /// <returns>DiagMessage corresponding to busMessage.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMessage ConvertToContractDiagMessage(Definitions.Custom.Message busMessage)
        {
            DiagMessage result = new VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMessage();
            result.ID = busMessage.ID;
            result.MessageTypeName = busMessage.MessageTypeName;
            result.Created = busMessage.Created;

            // When a message has no data, the contract's Data field is left unset rather than set
            // to an empty array.
            if (busMessage.Data != null)
            {
                List<DiagSimpleKVPair> simpleKVList = new List<DiagSimpleKVPair>();
                // Pairs are copied in the order the dictionary enumerates its values. Only Key and
                // Value are carried over.
                foreach (MessageData kvPair in busMessage.Data.Values)
                {
                    DiagSimpleKVPair kv = new VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSimpleKVPair();
                    kv.Key = kvPair.Key;
                    kv.Value = kvPair.Value;
                    simpleKVList.Add(kv);
                }
                result.Data = simpleKVList.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Convert collection of business data messages into contract representations.
        /// </summary>
        /// <param name="busMessages">A collection of messages with business representation.</param>
        /// <returns>An array of message with contract representations.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMessage[] ConvertToContractDiagMessages(IEnumerable<Definitions.Custom.Message> busMessages)
        {
            List<DiagMessage> msgList = new List<DiagMessage>();
            foreach (Definitions.Custom.Message message in busMessages)
            {
                msgList.Add(ConvertToContractDiagMessage(message));
            }
            return msgList.ToArray();
        }

        /// <summary>
        /// Convert business data messages into contract representations.
        /// </summary>
        /// <param name="busSession">A session with business representation.</param>
        /// <returns>A session with contract representations.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSession ConvertToContractDiagSession(Definitions.Custom.Session busSession)
        {
            // The session ID Guid is sent as a string, and the message IDs are copied into a new
            // array.
            DiagSession result = new VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSession()
            {
                ID = busSession.ID.ToString(),
                MessageIDs = busSession.MessageIDs.ToArray(),
                ClientName = busSession.ClientName,
                ClientUserName = busSession.ClientUserName,
                ExpiryTime = busSession.ExpiryTime,
            };

            return result;
        }

        /// <summary>
        /// Convert collection of business data sessions into contract representations.
        /// </summary>
        /// <param name="busSessions">A collection of sessions with business representation.</param>
        /// <returns>An array of session with contract representations.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSession[] ConvertToContractDiagSessions(IEnumerable<Definitions.Custom.Session> busSessions)
        {
            List<DiagSession> msgList = new List<DiagSession>();
            foreach (Definitions.Custom.Session session in busSessions)
            {
                msgList.Add(ConvertToContractDiagSession(session));
            }
            return msgList.ToArray();
        }

        /// <summary>
        /// Convert business data messages into contract representations.
        /// </summary>
        /// <param name="busMatchOp">A business operator.</param>
        /// <returns>A diag operator with contract representations.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMatchOperator ConvertToContractDiagMatchOp(MatchOperator busMatchOp)
        {
            DiagMatchOperator result = new VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMatchOperator()
            {
                Name = busMatchOp.Name,
                Description = busMatchOp.Description,
            };

            return result;
        }

        /// <summary>
        /// Convert collection of business data operators into contract representations.
        /// </summary>
        /// <param name="busMatchOps">A collection of match operator with business representation.</param>
        /// <returns>An array of match operators with contract representations.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMatchOperator[] ConvertToContractDiagMatchOps(IEnumerable<MatchOperator> busMatchOps)
        {
            List<DiagMatchOperator> result = new List<DiagMatchOperator>();
            foreach (MatchOperator matchOp in busMatchOps)
            {
                result.Add(ConvertToContractDiagMatchOp(matchOp));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Convert business message watch item into contract representations.
        /// </summary>
        /// <param name="busMsgWatchItem">A message watch item with business representation.</param>
        /// <returns>A message watch item with contract representation.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMessageWatch ConvertToContractMsgWatchItem(Definitions.Custom.MessageWatch busMsgWatchItem)
        {
            DiagMessageWatch result = new VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMessageWatch();
            // The session Guid is converted to its string form for the contract.
            result.SessionID = busMsgWatchItem.SessionID.ToString();
            result.MessageTypeName = busMsgWatchItem.MessageTypeName;


            // A watch without expressions leaves Expressions unset. Each expression's Data is
            // assumed to be non-null.
            if (busMsgWatchItem.Expressions != null)
            {
                List<DiagMatchExpression> expressions = new List<DiagMatchExpression>();
                DiagMatchExpression diagExp;
                foreach (MatchExpression matchExp in busMsgWatchItem.Expressions)
                {
                    diagExp = new VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMatchExpression();
                    diagExp.Data = new VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSimpleKVPair();
                    diagExp.Data.Key = matchExp.Data.Key;
                    diagExp.Data.Value = matchExp.Data.Value;
                    diagExp.OperatorName = matchExp.OperatorName;
                    expressions.Add(diagExp);
                }
                result.Expressions = expressions.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Convert collection of business message watch item into contract representations.
        /// </summary>
        /// <param name="busMsgWatchItems">A collection of message watch items with business representation.</param>
        /// <returns>An array of message watch items with contract representations.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagMessageWatch[] ConvertToContractMsgWatchItems(IEnumerable<Definitions.Custom.MessageWatch> busMsgWatchItems)
        {
            List<DiagMessageWatch> result = new List<DiagMessageWatch>();
            foreach (Definitions.Custom.MessageWatch msgWatchItem in busMsgWatchItems)
            {
                result.Add(ConvertToContractMsgWatchItem(msgWatchItem));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Convert busines batch job statuses into contract representations.
        /// </summary>
        /// <param name="busBatchJobStatus">the business batch job status to be converted.</param>
        /// <returns>Diag batch job status with contract representations.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagBatchJobStatus ConvertToContractBatchJobStatus(BatchJobStatus busBatchJobStatus)
        {
            DiagBatchJobStatus result = new DiagBatchJobStatus()
            {
                BatchJobID = busBatchJobStatus.BatchJobID,
                Status = busBatchJobStatus.Status,
                NoofFailedStarts = busBatchJobStatus.NoofFailedStarts,
                LastSuccess = busBatchJobStatus.LastSuccess,
                LastJobMessage = busBatchJobStatus.LastJobMessage,
            };
            return result;
        }

        /// <summary>
        /// Convert busines batch job statuses into contract representations.
        /// </summary>
        /// <param name="busBatchJobStatusList">the business batch job statuses to be converted.</param>
        /// <returns>Array of diag batch job statuses with contract representations.</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagBatchJobStatus[] ConvertToContractBatchJobStatusArr(IEnumerable<BatchJobStatus> busBatchJobStatusList)
        {
            List<DiagBatchJobStatus> result = new List<DiagBatchJobStatus>();
            foreach (BatchJobStatus busBatchJobStatus in busBatchJobStatusList)
            {
                result.Add(ConvertToContractBatchJobStatus(busBatchJobStatus));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Convert collection of session ids to DiagSessionMsgIndicatorData.
        /// </summary>
        /// <param name="busSessionIds">A collection of session ids with business representation.</param>
        /// <returns>An string array with contract representations.</returns>
        private string[] ConvertToSessionMsgIndicatorData(IEnumerable<Guid> busSessionIds)
        {
            List<string> result = new List<string>();
            foreach (Guid sessionId in busSessionIds)
            {
                // Guids are written in the default hyphenated form, the same form used for session
                // IDs elsewhere in this class.
                result.Add(sessionId.ToString());
            }
            return result.ToArray();
        }

        #endregion Methods - converting from business / internal representations to contract representations

        /// <summary>
        /// Get the full content of application data.
        /// </summary>
        /// <returns>application data contract object.</returns>
        public DiagServerAppData GetServerAppData()
        {
            DiagServerAppData serverAppData = new DiagServerAppData();
            bool msgTruncated;

            IMessageDataMgr messageDataMgr = GenericDataMgr.GetMessageDataMgr();
            ISessionDataMgr sessionDataMgr = GenericDataMgr.GetSessionDataMgr();
            IMessageWatchDataMgr messageWatchDataMgr = GenericDataMgr.GetMessageWatchDataMgr();
            IBatchJobDataMgr batchJobDataMgr = GenericDataMgr.GetBatchJobDataMgr();

            serverAppData.LastMessageID = messageDataMgr.GetLastMessageID();
            // The size limit is reduced by 2000 before fetching, leaving headroom in the response
            // for the sessions, watches, operators and batch job entries that are added after the
            // messages.
            List<Definitions.Custom.Message> msgs = messageDataMgr.GetMessages(ConfigSettings.MaxResponseDataSize - 2000, out msgTruncated);
            // When the store reports that it cut the list short, a marker message with ID 0, a
            // year-1 timestamp and no data is appended, so the client sees the truncation among
            // the messages themselves.
            if (msgTruncated)
                msgs.Add(new Definitions.Custom.Message(0, "-{Message list truncated}-", DateTime.MinValue, null));
            serverAppData.Messages = ConvertToContractDiagMessages(msgs);
            serverAppData.Sessions = ConvertToContractDiagSessions(sessionDataMgr.GetAllSessions().Values);
            serverAppData.MessageWatchItems = ConvertToContractMsgWatchItems(messageWatchDataMgr.GetMessageWatchers());
            serverAppData.MatchOperators = ConvertToContractDiagMatchOps(messageWatchDataMgr.GetAllMatchOperators(true).Values);
            serverAppData.BatchJobStatusArray = ConvertToContractBatchJobStatusArr(batchJobDataMgr.GetBatchJobStatus(null));

            return serverAppData;
        }

        ///<summary>
        ///Get the content of boolean representation of each session to indicate whether there is available or expired messages associated with session id for present sessions.
        ///</summary>
        ///<returns>session message indicator data contract object.</returns>
        public DiagSessionMsgIndicatorData GetSessionMsgIndicatorData()
        {
            DiagSessionMsgIndicatorData result = new DiagSessionMsgIndicatorData();
            // This takes one snapshot from the indicator cache, so the count, the latest time and
            // the session list come from the same read.
            VideoOS.SCH.Services.Business.Definitions.Custom.SessionMsgIndicatorData busSessionMsgIndicatorData = SessionMsgIndicator.Current.GetAllCacheData();
            result.TotalMsgCount = busSessionMsgIndicatorData.TotalMsgCount;
            result.LatestMsgCreateTime = busSessionMsgIndicatorData.LatestMsgCreateTime;
            result.SessionIdsWithMessages = ConvertToSessionMsgIndicatorData(busSessionMsgIndicatorData.SessionsWithMessages);
            return result;
        }

        ///<summary>
        ///Create DiagSimpleKVPair, which is a class containing a simple key value pair
        ///</summary>
        /// <returns>DiagSimpleKVPair. A simple key value pair</returns>
        private VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSimpleKVPair CreateSimpleKV(string key, string value)
        {
            DiagSimpleKVPair result = new VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSimpleKVPair();
            result.Key = key;
            result.Value = value;
            return result;
        }

        /// <summary>
        /// Get the process details of the Service Channel service service.
        /// </summary>
        /// <returns>The process details</returns>
        public VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSimpleKVPair[] GetProcessDetails()
        {
            List<DiagSimpleKVPair> result = new List<DiagSimpleKVPair>();

            // "####" prints the ID without separators, for example 4321. An ID of 0 would print as
            // an empty string.
            result.Add(CreateSimpleKV("Process ID", Process.GetCurrentProcess().Id.ToString("####", System.Globalization.CultureInfo.InvariantCulture)));
            result.Add(CreateSimpleKV("Process name", Process.GetCurrentProcess().ProcessName));
            result.Add(CreateSimpleKV("AppDomain name", AppDomain.CurrentDomain.FriendlyName));
            // "###,###" groups the byte counts, for example 123456789 becomes "123,456,789".
            result.Add(CreateSimpleKV("WorkingSet", Process.GetCurrentProcess().WorkingSet64.ToString("###,###", System.Globalization.CultureInfo.InvariantCulture)));
            result.Add(CreateSimpleKV("PeakWorkingSet", Process.GetCurrentProcess().PeakWorkingSet64.ToString("###,###", System.Globalization.CultureInfo.InvariantCulture)));
            result.Add(CreateSimpleKV("VirtualMemorySize", Process.GetCurrentProcess().VirtualMemorySize64.ToString("###,###", System.Globalization.CultureInfo.InvariantCulture)));
            result.Add(CreateSimpleKV("PeakVirtualMemorySize", Process.GetCurrentProcess().PeakVirtualMemorySize64.ToString("###,###", System.Globalization.CultureInfo.InvariantCulture)));
            result.Add(CreateSimpleKV("ThreadCount", Process.GetCurrentProcess().Threads.Count.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            // The process start time is local and is converted to UTC to match the "GMT" label.
            result.Add(CreateSimpleKV("StartTime", Process.GetCurrentProcess().StartTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss 'GMT'", System.Globalization.CultureInfo.InvariantCulture)));

            // How many CPUs do we have ?
            string numOfCpus = Environment.GetEnvironmentVariable("NUMBER_OF_PROCESSORS");
            int numOfProcs = 0;
            // The variable may be missing or not an integer. In that case the reported CPU count
            // stays 0.
            if (numOfCpus != null && numOfCpus.Length > 0 && NumUtil.IsInt(numOfCpus))
            {
                numOfProcs = Convert.ToInt32(numOfCpus);
            }
            result.Add(CreateSimpleKV("Num of CPUs", numOfProcs.ToString(System.Globalization.CultureInfo.InvariantCulture)));

            // Lets calc for each CPU
            if (numOfProcs > 1)
            {
                PerformanceCounter pc;
                float value;
                for (int cpuNo = 0; cpuNo < numOfProcs; cpuNo++)
                {
                    pc = new PerformanceCounter("Processor", "% Processor Time", cpuNo.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    // A rate counter such as "% Processor Time" has no earlier sample on its first
                    // read, so it yields 0. This read only primes the counter and its value is
                    // discarded.
                    pc.NextValue();          // Call this as a throw-away
                    value = 0;
                    // Ten reads spaced 100 ms apart are summed and then divided by 10, which
                    // averages about one second of load. Each CPU therefore blocks the calling
                    // thread for roughly a second.
                    for (int i = 0; i < 10; i++)
                    {   //Avg over one second
                        System.Threading.Thread.Sleep(100);
                        value += pc.NextValue();
                    }
                    pc.Close();
                    value /= 10; // Avg over one second
                    // "##0" rounds to a whole percentage and always prints at least one digit. For
                    // example, 37.6 becomes "38" and 0.2 becomes "0".
                    result.Add(CreateSimpleKV("Processor usage (CPU No " + cpuNo.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")", value.ToString("##0", System.Globalization.CultureInfo.InvariantCulture)));
                }
            }

            // And now the total usage - avg over one sec
            PerformanceCounter perfCounter;
            // "_Total" is the counter instance that aggregates all processors. It is sampled in
            // the same way as the per-CPU instances.
            perfCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
            perfCounter.NextValue();          // Call this as a throw-away
            float total = 0;
            for (int i = 0; i < 10; i++)
            {   // Avg over one second
                System.Threading.Thread.Sleep(100);
                total += perfCounter.NextValue();
            }
            perfCounter.Close();
            // This divides by the fixed number of samples taken above. The loop count and the
            // divisor must change together.
            total = total / 10;
            result.Add(CreateSimpleKV("Processor usage (CPU total)", total.ToString("##0", System.Globalization.CultureInfo.InvariantCulture)));

            return result.ToArray();
        }

        /// <summary>
        /// Get the assembly string list of the Service Channel service.
        /// </summary>
        /// <returns>Array of assembly strings.</returns>
        public VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagAssemblyInfo[] GetAssemblyInfo()
        {
            List<DiagAssemblyInfo> result = new List<DiagAssemblyInfo>();

            DiagAssemblyInfo assemblyInfo;
            foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                assemblyInfo = new DiagAssemblyInfo();
                assemblyInfo.Name = asm.GetName().Name;
                assemblyInfo.Version = asm.GetName().Version.ToString();
                // Dynamic assemblies have no file behind them and CodeBase throws for them, so
                // placeholders are stored instead.
                if (asm.IsDynamic)
                {
                    assemblyInfo.CodeBase = "(Dynamic module)";
                    assemblyInfo.Location = "(Dynamic module)";
                }
                else
                {
                    assemblyInfo.CodeBase = asm.CodeBase;
                    assemblyInfo.Location = asm.Location;
                }
                result.Add(assemblyInfo);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Delegate that returns a get config setting.
        /// </summary>
        /// <returns>Get config setting string.</returns>
        private delegate string GetConfigSettingDelegate();

        /// <summary>
        /// Get config setting.
        /// </summary>
        /// <param name="configSettingDelegate">A delegate which indicates to be retrived config setting.</param>
        /// <returns>Config setting as string.</returns>
        private string GetConfigSetting(GetConfigSettingDelegate configSettingDelegate)
        {
            try
            {
                // Only ServiceChannelException is turned into text. Any other exception propagates
                // and fails the whole GetConfigSettings call.
                return configSettingDelegate.Invoke();
            }
            catch (VideoOS.SCH.Base.ServiceChannelException ex)
            {
                return "ServiceChannelException occurred: " + ex.Message;
            }
        }

        /// <summary>
        /// Replace the password of a connection string with a placeholder.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>The connection string without its password.</returns>
        private static string MaskConnectionStringPassword(string connectionString)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
                // Only a non-empty password is replaced. The rebuilt string uses the builder's own
                // keyword spelling, so it may read differently from the configured text.
                if (!string.IsNullOrEmpty(builder.Password))
                    builder.Password = "********";
                return builder.ConnectionString;
            }
            catch
            {
                // A string that cannot be parsed is withheld entirely rather than echoed, because
                // its password could not be located.
                return "(connection string could not be parsed)";
            }
        }

        /// <summary>
        /// Get the config settings of the Service Channel service.
        /// </summary>
        /// <returns>Array of simple key value pairs.</returns>
        public VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.DiagSimpleKVPair[] GetConfigSettings()
        {
            // The entries follow a fixed order, and each value is read independently, so one
            // failing setting shows its error text without hiding the others.
            return new List<DiagSimpleKVPair>
            {
                CreateSimpleKV("SCHSessionTimeoutSecs", GetConfigSetting(() => { return ConfigSettings.SCHSessionTimeoutSecs.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("AppDataStorageType", GetConfigSetting(() => { return ConfigSettings.AppDataStorageType.ToString(); })),
                CreateSimpleKV("SQLServer.ConnectionString", GetConfigSetting(() => { return MaskConnectionStringPassword(ConfigSettings.SQLServerConnectionString); })),
                CreateSimpleKV("MessageTypeEnforced", GetConfigSetting(() => { return ConfigSettings.MessageTypeEnforced.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("MaxResponseDataSize", GetConfigSetting(() => { return ConfigSettings.MaxResponseDataSize.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("RecommendedMsgChkIntervalMs", GetConfigSetting(() => { return ConfigSettings.RecommendedMsgChkIntervalMs.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("MaxNoofMillisecsToWaitForMessages", GetConfigSetting(() => { return ConfigSettings.MaxNoofMillisecsToWaitForMessages.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("DeleteExpiredSessionsJobIntervalSecs", GetConfigSetting(() => { return ConfigSettings.DeleteExpiredSessionsJobIntervalSecs.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("DeleteNonSessionMessagesIntervalSecs", GetConfigSetting(() => { return ConfigSettings.DeleteNonSessionMessagesIntervalSecs.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("ServiceRegistrationIntervalSecs", GetConfigSetting(() => { return ConfigSettings.ServiceRegistrationIntervalSecs.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("SessionMsgIndicatorUsed", GetConfigSetting(() => { return ConfigSettings.SessionMsgIndicatorUsed.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("SessionMsgIndicatorUpdateIntervalMs", GetConfigSetting(() => { return ConfigSettings.SessionMsgIndicatorUpdateIntervalMs.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("WinEventLogSourceName", GetConfigSetting(() => { return ConfigSettings.WinEventLogSourceName; })),
                CreateSimpleKV("MessageLogEnabled", GetConfigSetting(() => { return ConfigSettings.MessageLogEnabled.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("MessageLogFileName", GetConfigSetting(() => { return ConfigSettings.MessageLogFileName; })),
                CreateSimpleKV("ServerCommandServiceTimeout", GetConfigSetting(() => { return ConfigSettings.ServerCommandServiceTimeout.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("IdentityTokenCacheEntryLifetimeInSeconds", GetConfigSetting(() => { return ConfigSettings.IdentityTokenCacheEntryLifetimeInSeconds.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("IdentityTokenCachePurgeIntervalInSeconds", GetConfigSetting(() => { return ConfigSettings.IdentityTokenCachePurgeIntervalInSeconds.ToString(CultureInfo.InvariantCulture); })),
                CreateSimpleKV("IdentityTokenCacheInactiveTimeLimitInSeconds", GetConfigSetting(() => { return ConfigSettings.IdentityTokenCacheInactiveTimeLimitInSeconds.ToString(CultureInfo.InvariantCulture); })),
            }.ToArray();
        }

        /// <summary>
        /// Test TextLogger for Service error log.
        /// </summary>
        /// <param name="resultDetails">Output parameter - List of test result details.</param>
        /// <returns>Indicate test was pass or fail.</returns>
        public bool TestTextLogger(out List<string> resultDetails)
        {
            resultDetails = new List<string>();
            try
            {
                // A fresh logger is created for each test and writes one entry at level 0 into the
                // server log folder.
                new Base.TextLogger("ServiceChannelServerLog", Application.ServerLogFolder).Log(
                    0, "This is a test log entry, logged by the Diagnostics component, which indicates that the Service Channel TextLogger is working.");
                resultDetails.Add("Test result is OK.");

                return true;
            }
            catch (Exception ex)
            {
                // Clearing first guarantees the list holds only the failure text and stack lines,
                // never a leftover OK line.
                resultDetails.Clear();
                resultDetails.Add("Exception was thrown.");
                resultDetails.AddRange(Base.TextLogger.UnwindStackTrace(ex));
                return false;
            }
        }
    }
}
