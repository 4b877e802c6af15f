using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using VideoOS.SCH.Base;
using VideoOS.SCH.Services.Business.Definitions.Custom;

namespace VideoOS.SCH.Services
{
    /// <summary>
    /// Context of one service request: the caller, the errors collected on the way and the loggers.
    /// It is created when a service call starts (Create), reached through Current and removed at
    /// the end of the call (Delete).
    /// </summary>
    public class ServiceContext
    {
        /// <summary>
        /// This is the CallContext slot key used by Current, Create and Delete; all three must use
        /// the same name.
        /// </summary>
        public const string ServiceContextObjectName = "SCHServiceContextObject";

        /// <summary>
        /// Namespace of the internal processing data contracts.
        /// </summary>
        public const string IpNameSpace = "urn:videoos:contracts:servicechannel:ip";

        /// <summary>
        /// Error codes of the data access layer, given as numbers of AppErrorCodes.
        /// </summary>
        public enum ErrorCodes
        {
            /// <summary>
            /// Several names differ from the error they map to, so go by the right-hand side when
            /// matching numbers.
            /// </summary>
            BDServiceNullException = GeneralError.NullArgumentNotAllowed,
            BDServiceInvalidArgument = GeneralError.NullOrEmptyArgumentNotAllowed,
            SessionNotFound = SessionError.SessionNotFound,
            SessionRemoveFailed = SessionError.SessionRemoveFailed,
            DbDataObjectNotFoundInCollection = MessageWatchError.MessageWatchRemoveFailed,
            DBMemMessageNotFound = AppDataError.RefIntegrErrBadMsgRefInSession,
            DbDataObjectInvalidReference = AppDataError.RefIntegrErrBadSessRefInMsgWatch,
            DbDataObjectDuplicateKey = AppDataError.RefIntegrErrSessToMsgRefAlreadyExist,
            DbDataObjectIdNullException = AppDataError.NullOrEmptyKeyNotAllowed,
            DbDataObjectAlreadyExists = AppDataError.UniqueKeyCheckFailed,
            DbDataObjectSaveFailedReference = AppDataError.UniqueKeyNotFound,
            DbDataObjectIdNotFound = AppDataError.DataRecordNotFound,
            DbDataObjectNullException = AppDataError.NullOrEmptyFieldNotAllowed,
            DBMemReferentialIntegrity = AppDataError.RefIntegrErrBadSessRefInSessionMsg
        }

        /// <summary>
        /// Layer that writes an information entry to the server log (BC: business components).
        /// </summary>
        public enum LogTypeContext
        {
            BC = 0
        }

        public delegate List<string> GetTraceItemsDelegate();

        public DateTime RequestStart { get; private set; }
        public string ClientUserID { get; private set; }
        public string ClientUserDomain { get; private set; }
        public bool ClientIsAnonymous { get; private set; }
        public ClientAuthenticationType ClientAuthenticationType { get; private set; }
        public TextLogger ServerLogger { get; private set; }
        /// <summary>
        /// Entries less important than this are not written to the server log.
        /// </summary>
        public LogType LogTypeMode { get; private set; }
        public string MessageLogFileName { get; private set; }
        public bool MessageLogEnabled { get; set; }
        public List<ErrorItem> Errors { get; private set; }

        private ServiceContext(bool clientIsAnonymous, ClientAuthenticationType clientAuthenticationType, string clientUserID,
                               string clientUserDomain, TextLogger serverLogger, string messageLogFileName, LogType logTypeMode)
        {
            // The request start is taken in UTC.
            RequestStart = DateTime.UtcNow;
            ClientIsAnonymous = clientIsAnonymous;
            ClientAuthenticationType = clientAuthenticationType;
            ClientUserID = clientUserID;
            ClientUserDomain = clientUserDomain;
            ServerLogger = serverLogger;
            MessageLogFileName = messageLogFileName;
            LogTypeMode = logTypeMode;
            Errors = new List<ErrorItem>();
        }

        public static ServiceContext Current
        {
            // This returns null when Create has not been called on this call context, or after
            // Delete.
            get { return (ServiceContext)CallContext.GetData(ServiceContextObjectName); }
        }

        public static void Create(bool clientIsAnonymous, ClientAuthenticationType clientAuthenticationType, string clientUserID,
                                  string clientUserDomain, TextLogger serverLogger, string messageLogFileName, LogType logTypeMode)
        {
            // Create refuses to overwrite. Every Create therefore needs a matching Delete, also on
            // failure paths, or the next Create on the same call context throws here.
            if (Current != null)
            {
                throw new ServiceChannelException("A Business Service has attempted to re-create a ServiceContext. Possible causes are: invalid use in the architecture or the previous context did not clean up properly.");
            }
            CallContext.SetData(ServiceContextObjectName, new ServiceContext(clientIsAnonymous, clientAuthenticationType, clientUserID,
                                                                            clientUserDomain, serverLogger, messageLogFileName, logTypeMode));
        }

        public static void Delete()
        {
            if (Current == null)
            {
                throw new ServiceChannelException("A Service Context cannot delete a non-existing context.");
            }
            // Freeing the slot makes Current null again, so a later Create succeeds.
            CallContext.FreeNamedDataSlot(ServiceContextObjectName);
        }

        public static ErrorItem CreateError(int errorNumber, string errorDescription)
        {
            return new ErrorItem(errorNumber, ErrorUtil.GetErrorDescription(errorNumber, errorDescription));
        }

        public void AddError(int errorNumber, string errorDescription)
        {
            Errors.Add(CreateError(errorNumber, errorDescription));
        }

        /// <summary>
        /// A ServiceChannelException is recorded with the numbered errors it carries (as ServiceChannelError when it
        /// carries none), any other exception as SystemError.
        /// </summary>
        public void AddError(Exception ex, string additionalInfo)
        {
            ServiceChannelException channelException = ex as ServiceChannelException;
            // A ServiceChannelException with an empty Errors list falls through and is recorded
            // once as ServiceChannelError with its message.
            if (channelException != null && channelException.Errors.Count > 0)
            {
                foreach (ServiceChannelException.ErrorItem item in channelException.Errors)
                {
                    // Each carried error becomes its own entry, and each gets the same additional
                    // info appended.
                    AddError(CreateError(item.ErrorNumber, item.ErrorDescription), additionalInfo);
                }
                return;
            }
            AddError(CreateError(channelException != null ? (int)GeneralError.ServiceChannelError : (int)GeneralError.SystemError, ex.Message), additionalInfo);
        }

        private void AddError(ErrorItem error, string additionalInfo)
        {
            if (!string.IsNullOrEmpty(additionalInfo))
            {
                // The item was just made by CreateError, so appending here changes no item held
                // elsewhere.
                error.ErrorDescription += Environment.NewLine + "Additional info: " + additionalInfo;
            }
            Errors.Add(error);
        }

        public void LogToServerLog(int errorNumber, string logText, LogType logType)
        {
            // Higher LogType values are more important. An entry is written only when it is at
            // least LogTypeMode and a server logger exists; Errors is filled regardless.
            if (ServerLogger != null && logType >= LogTypeMode)
            {
                // StackTrace(1) drops this method's own frame, so the trace starts at the caller.
                ServerLogger.Log(errorNumber, ErrorUtil.GetErrorDescription(errorNumber, logText), logType, new StackTrace(1));
            }
        }

        public void LogToServerLog(Exception ex, string additionalInfo, LogType logType)
        {
            if (ServerLogger != null && logType >= LogTypeMode)
            {
                ServerLogger.Log(ex, additionalInfo, logType);
            }
        }

        public void AddErrAndLog(int errorNumber, string logText, LogType logType = LogType.Client)
        {
            AddError(errorNumber, logText);
            LogToServerLog(errorNumber, logText, logType);
        }

        public void AddErrAndLog(Exception ex, string additionalInfo, LogType logType)
        {
            AddError(ex, additionalInfo);
            LogToServerLog(ex, additionalInfo, logType);
        }

        public void AddErrAndLog(int errorNumber, string logText, Exception ex, LogType logType)
        {
            // The exception is recorded first and then the numbered error with the same text.
            // Errors therefore gains at least two entries, and the server log may get two.
            AddErrAndLog(ex, logText, logType);
            AddErrAndLog(errorNumber, logText, logType);
        }

        /// <summary>
        /// Writes the trace items of a message to the message log, when message logging is enabled.
        /// </summary>
        public void LogToMessageLog(GetTraceItemsDelegate getTraceItems)
        {
            if (MessageLogEnabled)
            {
                try
                {
                    // getTraceItems is invoked only when message logging is enabled, so building
                    // the items costs nothing otherwise.
                    TextLogger.WriteLine(MessageLogFileName, getTraceItems());
                }
                catch (ServiceChannelException ex)
                {
                    // Only ServiceChannelException is caught, which is what WriteLine raises for
                    // I/O failures. A failed message log thus becomes a recorded error instead of
                    // ending the call. Exceptions from getTraceItems still propagate.
                    AddErrAndLog(ex, "ServiceContext.LogToMessageLog(): Exception caught when writing to trace log.", LogType.Error);
                }
            }
        }
    }
}
