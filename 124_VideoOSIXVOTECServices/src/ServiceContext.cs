namespace VideoOS.IXVOTEC.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.Remoting.Messaging;
    using VideoOS.IXVOTEC.Base;
    using VideoOS.IXVOTEC.Services.Business.Definitions.Custom;

    /// <summary>
    /// This class is response of initializing service request operation context on the service side. It provides contextual information to service request operations.  
    /// </summary>
    public class ServiceContext
    {
        /// <summary>
        /// Service context object Name.
        /// </summary>
        public const string ServiceContextObjectName = "ServiceContextObject";

        /// <summary>
        /// Request Start Date and Time.
        /// </summary>
        public System.DateTime RequestStart { get; private set; }

        /// <summary>
        /// Class name of the operation.
        /// </summary>
        public string ClassName { get; private set; }

        /// <summary>
        /// Method Name of the operation.
        /// </summary>
        public string MethodName { get; private set; }

        /// <summary>
        /// User ID in the message..
        /// </summary>
        public string ClientUserID { get; private set; }

        /// <summary>
        /// User Domain in the message.
        /// </summary>
        public string ClientUserDomain { get; private set; }

        /// <summary>
        /// Is message anonymous.
        /// </summary>
        public bool ClientIsAnonymous { get; private set; }

        /// <summary>
        /// Client authentication type.
        /// </summary>
        public ClientAuthenticationType ClientAuthenticationType { get; private set; }

        /// <summary>
        /// Server logger.
        /// </summary>
        public TextLogger ServerLogger { get; private set; }

        /// <summary>
        /// Message log file name.
        /// </summary>
        public string MessageLogFileName { get; private set; }

        /// <summary>
        /// If the message logging enabled.
        /// </summary>
        public bool MessageLogEnabled { get; set; }

        /// <summary>
        /// Soap action string.
        /// </summary>
        public string SoapAction { get; set; }

        /// <summary>
        /// Errors collected during the service request operation.
        /// </summary>
        public List<ErrorItem> Errors { get; set; }

        /// <summary>
        /// Default consturctor for service context.
        /// </summary>
        /// <param name="clientIsAnonymous">If the Session is Anonymous</param>
        /// <param name="clientAuthenticationType">Client authentication type.</param>
        /// <param name="clientUserID">User Id.</param>
        /// <param name="clientUserDomain">User Domain</param>
        /// <param name="serverLogger">Server logger.</param>
        /// <param name="messageLogFileName">Message log file name.</param>
        private ServiceContext(bool clientIsAnonymous, ClientAuthenticationType clientAuthenticationType,
                               string clientUserID, string clientUserDomain, TextLogger serverLogger, string messageLogFileName)
        {
            // RequestStart is taken in UTC when the context is built, not when it is stored in the
            // call context.
            RequestStart = DateTime.UtcNow;
            ClientIsAnonymous = clientIsAnonymous;
            ClientAuthenticationType = clientAuthenticationType;
            ClientUserID = clientUserID;
            ClientUserDomain = clientUserDomain;
            Errors = new List<ErrorItem>();
            ServerLogger = serverLogger;
            MessageLogFileName = messageLogFileName;
            MessageLogEnabled = false;			
        }

        /// <summary>
        /// This function returns the instance of service context.
        /// </summary>
        public static ServiceContext Current
        {
            // Returns null when no context has been created on this logical call, or after Delete.
            get { return (ServiceContext)CallContext.GetData(ServiceContextObjectName); }
        }

        /// <summary>
        /// This function is used to create the Service Context of the current call.
        /// </summary>
        /// <param name="clientIsAnonymous">If the Session is Anonymous</param>
        /// <param name="clientAuthenticationType">Client authentication type.</param>
        /// <param name="clientUserID">User Id.</param>
        /// <param name="clientUserDomain">User Domain</param>
        /// <param name="serverLogger">Server logger.</param>
        /// <param name="messageLogFileName">Message log file name.</param>
        /// <param name="entryMethodStackLevel">It's the stack level of the upper caller method of context.</param>
        public static void Create(bool clientIsAnonymous, ClientAuthenticationType clientAuthenticationType, 
                                  string clientUserID, string clientUserDomain,TextLogger serverLogger,
                                  string messageLogFileName, int entryMethodStackLevel)
        {
            // Only one context may exist per logical call; Delete must run before a new Create, or
            // this throws.
            if (Current != null)
            {
                throw new ServiceChannelException("A Business Service has attempted to re-create a ServiceContext. Possible causes are: invalid use in the architecture or the previous context did not clean up properly.");
            }

            ServiceContext context = new ServiceContext(clientIsAnonymous, clientAuthenticationType, clientUserID, clientUserDomain,
                                                        serverLogger, messageLogFileName);

            // The +1 skips Create itself, so entryMethodStackLevel counts from the method that
            // called Create; level 0 names that caller.
            StackFrame frame = new StackFrame(entryMethodStackLevel + 1);

            // ClassName and MethodName come from the stack frame, which can differ from the source
            // when methods are inlined.
            context.ClassName = frame.GetMethod().DeclaringType.FullName;
            context.MethodName = frame.GetMethod().Name;

            // CallContext data flows to work started from this call, so those calls see the same
            // context object.
            CallContext.SetData(ServiceContextObjectName, context);
        }

        /// <summary>
        /// Delete the operation context.
        /// </summary>
        public static void Delete()
        {
            if (Current == null)
            {
                throw new ServiceChannelException("A Service Context cannot delete a non-existing context.");
            }

            // The reference is kept before the slot is freed so the object can still be cleared
            // afterwards.
            ServiceContext serviceContext = Current;
            CallContext.FreeNamedDataSlot(ServiceContextObjectName);

            // After clearing, Errors is null, so any code still holding this object will fail on
            // AddError.
            serviceContext.ClearContextData();
        }

        /// <summary>
        /// This delegates the error creation from the service errors lists with an error number and error description. The methods returns the instance of the error item.
        /// </summary>
        /// <param name="errorNumber">Unified error number.</param>
        /// <param name="errorDescription">Error description.</param>
        public static ErrorItem CreateError(int errorNumber, string errorDescription)
        {
            return new ErrorItem(errorNumber, VideoOS.IXVOTEC.Services.ErrorUtil.GetErrorDescription(errorNumber, errorDescription));
        }
        /// <summary>
        /// The function clears Service Context Object cache at the end of each operations.
        /// </summary>
        private void ClearContextData()
        {
            // MessageLogFileName, MessageLogEnabled and SoapAction are not reset here.
            RequestStart = DateTime.MinValue;
            ClassName = null;
            MethodName = null;
            ClientUserID = null;
            ClientUserDomain = null;
            ClientIsAnonymous = true;
            ClientAuthenticationType = ClientAuthenticationType.Anonymous;            
            ServerLogger = null;
            Errors.Clear();
            Errors = null;
        }

        /// <summary>
        /// This function adds an error item to the service request operation context.
        /// </summary>
        /// <param name="ex">Exception generated within service operation.</param>
        public void AddError(Exception ex, string additionalInfo)
        {
            ErrorItem error;

            ServiceChannelException channelException = ex as ServiceChannelException;

            if (channelException == null)
            {
                // Any exception other than ServiceChannelException is recorded under the number
                // -200000 with only its message.
                error = CreateError((int)GeneralError.SystemError, ex.Message);
            }
            else
            {
                // When the last error inside the channel exception has no description, its enum
                // name is filled in; an unknown number makes it an empty string.
                if (channelException.Errors.Count > 0 && channelException.Errors[channelException.Errors.Count - 1].ErrorDescription == null)
                {
                    channelException.Errors[channelException.Errors.Count - 1].ErrorDescription = ErrorUtil.GetErrorName(channelException.Errors[channelException.Errors.Count - 1].ErrorNumber);
                }

                // The filled-in description is not copied into this item; only the channel
                // exception's message is used, under -200001.
                error = CreateError((int)GeneralError.ServiceChannelError, channelException.Message);
            }

            if (!string.IsNullOrEmpty(additionalInfo))
            {
                // The extra text goes on a new line, for example "desc" plus "x" gives "desc",
                // newline, "Additional info: x".
                error.ErrorDescription = error.ErrorDescription + Environment.NewLine + "Additional info: " + additionalInfo;
            }

            Errors.Add(error);
        }

        /// <summary>
        /// This function adds an error item to the service request operation context.
        /// </summary>
        /// <param name="ex">Exception generated within service operation.</param>
        public void AddError(Exception ex)
        {
            AddError(ex, null);
        }

        /// <summary>
        /// This function adds an error item to the service request operation context.
        /// </summary>
        /// <param name="errorNumber">Unified error number.</param>
        /// <param name="errorDescription">Error description.</param>
        public void AddError(int errorNumber, string errorDescription)
        {
            this.Errors.Add(CreateError(errorNumber, errorDescription));
        }

        /// <summary>
        /// This function adds exception information to log item.
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="logType"></param>
        public void LogToServerLog(Exception ex, string additionalInfo, LogType logType)
        {
            // Without a server logger the call does nothing, and no error is raised.
            if (this.ServerLogger != null)
            {
                this.ServerLogger.Log(ex, additionalInfo, logType);
            }
        }

        /// <summary>
        /// This function adds error number and test to the log.
        /// </summary>
        /// <param name="errorNumber">Unified error number.</param>
        /// <param name="logText">Log text.</param>
        /// <param name="logType">Log type.</param>
        public void LogToServerLog(int errorNumber, string logText, LogType logType)
        {
            if (this.ServerLogger != null)
            {
                // StackTrace(1) leaves out this method so the trace begins at the caller.
                this.ServerLogger.Log(errorNumber, VideoOS.IXVOTEC.Services.ErrorUtil.GetErrorDescription(errorNumber, logText), logType, new StackTrace(1));
            }
        }
        
        /// <summary>
        /// The delegate is only invoked when message logging is on, so building trace items costs
        /// nothing otherwise.
        /// </summary>
        public void LogToMessageLog(GetTraceItemsDelegate GetTraceItems)
        {
            if (this.MessageLogEnabled)
            {
                try
                {
                    TextLoggerBase.Current.WriteLine(this.MessageLogFileName, GetTraceItems());
                }
                catch (ServiceChannelException ex)
                {
                    // Only ServiceChannelException is caught here; other exceptions from the
                    // writer or the delegate reach the caller.
                    AddErrAndLog(ex, "ServiceContext.LogToMessageLog(): Exception caught when writing to trace log.",
                                LogType.Internal);
                }
            }
        }

        public void LogToMessageLog(List<string> traceItems)
        {
            // The lambda captures the list, so it is read when logging happens, not when this call
            // is made.
            this.LogToMessageLog(() => traceItems);
        }

        public void AddErrAndLog(Exception ex, string additionalInfo, LogType logType)
        {
            AddError(ex, additionalInfo);

            LogToServerLog(ex, additionalInfo, logType);
        }

        public void AddErrAndLog(int errorNumber, string logText, LogType logType)
        {
            AddError(errorNumber, logText);

            LogToServerLog(errorNumber, logText, logType);
        }
        
        public void AddErrAndLog(int errorNumber, string logText, Exception ex, LogType logType)
        {
            // Both overloads run, so one call adds two error items and writes two server log
            // entries.
            AddErrAndLog(ex, logText, logType);

            AddErrAndLog(errorNumber, logText, logType);
        }

        public delegate List<string> GetTraceItemsDelegate();
    }
}
