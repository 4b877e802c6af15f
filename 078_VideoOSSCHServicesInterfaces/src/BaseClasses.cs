using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using VideoOS.SCH.Base;
using VideoOS.SCH.Services.Business.Components;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.SCH.Services.Business.Definitions.Custom.Contracts;
using VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1;
using Contracts = VideoOS.SCH.Services.Business.Definitions.Custom.Contracts;
using MessageWatch = VideoOS.SCH.Services.Business.Definitions.Custom.MessageWatch;

// Contains classes that are inherited by the WCF services. The base classes contains generic functionality that each WCF service should have (or might want to use).
namespace VideoOS.SCH.Services.Interfaces
{
	#region Base classes common across Service Channel WCF services
	/// <summary>
	/// Client base class that deals with core issues regarding service communication.
	/// </summary>
	public abstract class ServiceChannelService
	{
        #region Utility methodes

		/// <summary>
		/// Logs an error to the Service Channel log.
		/// </summary>
		/// <param name="ex">Exception object thrown by the WCF service.</param>
        /// <param name="exceptionContext">Context name of exception to be added to the log error item.</param>
        protected void AddErrAndLogBusinessException(Exception ex, string exceptionContext)
        {
            ServiceContext.Current.AddErrAndLog(ex, "Exception occurred while executing the " + exceptionContext + " business logic", LogType.Error);
        }

        /// <summary>
        /// Logs an error to the Service Channel log.
        /// </summary>
        /// <param name="ex">Exception object thrown by the WCF service.</param>
        protected void AddErrAndLogBusinessException(Exception ex)
        {
            // The calling method's name becomes the log context; it is read two frames up from the
            // frame GetCallingMethodName creates, which is the direct caller of this overload, so
            // this overload must be called directly by the service operation and not through
            // another helper.
            AddErrAndLogBusinessException(ex, GetCallingMethodName());
        }

        /// <summary>
        /// Gets the primary method name in the callstack of a function. Typically
        /// this function that should be used when the callstack is accurate (e.g. 
        /// not within a asynchronous delegate).
        /// </summary>
        protected string GetMethodName()
        {
            // Frame 1 skips this method itself and names its direct caller. Inlining by the JIT
            // can remove frames, so the name is a best effort for logging only.
            StackFrame stFrame = new StackFrame(1);
            return stFrame.GetMethod().Name;
        }

        /// <summary>
        /// Gets the alternative method name in the callstack of a function. Typically
        /// this function that should be used when the callstack is within a asynchronous delegate.
        /// </summary>
        protected string GetCallingMethodName()
        {
            // Frame 2 skips this method and its direct caller, naming the caller's caller. Adding
            // or removing a wrapper between the operation and this call shifts which name is
            // reported.
            StackFrame stFrame = new StackFrame(2);
            return stFrame.GetMethod().Name;
        }

        /// <summary>
        /// Maps error items of the Service Channel Business Definitions to error items of the
        /// corresponding Service Channel Contract Definitions.
        /// </summary>
        protected Contracts.ErrorItem[] ConvertToContractErrors(IEnumerable<Business.Definitions.Custom.ErrorItem> busErrors)
        {
            List<Contracts.ErrorItem> contractErrors = new List<Contracts.ErrorItem>();
            // Each business error becomes one contract error in the same order. An empty input
            // gives an empty array, not null; a null input throws.
            foreach (var err in busErrors)
            {
                contractErrors.Add(new Contracts.ErrorItem()
                {
                    ErrorNumber = err.ErrorNumber,
                    ErrorDescription = ErrorUtil.GetErrorDescription(err.ErrorNumber, err.ErrorDescription),
                });
            }

            return contractErrors.ToArray();
        }

        /// <summary>
        /// Creates a single error item of the corresponding Service Channel Contract Definitions.
        /// </summary>
        protected Contracts.ErrorItem[] CreateContractErrors(int errNumber, string errDescription)
        {
            var err = new Contracts.ErrorItem() { ErrorNumber = errNumber, ErrorDescription = ErrorUtil.GetErrorDescription(errNumber, errDescription) };

            // Always returns an array of exactly one item, so callers can assign it straight to
            // OperationStatus.Errors.
            return new Contracts.ErrorItem[1] { err };
        }

        /// <summary>
        /// Maps error items of the Service Channel Business Object Definitions to error items of the
        /// corresponding Service Channel Contract Definitions.
        /// </summary>
        protected Contracts.OperationStatus CreateContractStatus(IEnumerable<Business.Definitions.Custom.ErrorItem> busErrors, Contracts.OperationStatusEnum statusCode)
        {
            Contracts.OperationStatus ctrStatus = new Contracts.OperationStatus();
            
            ctrStatus.Errors = ConvertToContractErrors(busErrors);
            ctrStatus.Status = statusCode;

            return ctrStatus;
        }

        /// <summary>
        /// Single-error shortcut: wraps one number and description into a status with that status
        /// code.
        /// </summary>
        protected Contracts.OperationStatus CreateContractStatus(int errorNumber, string errorDescription, Contracts.OperationStatusEnum statusCode)
        {
            Contracts.OperationStatus ctrStatus = new Contracts.OperationStatus();

            ctrStatus.Errors = CreateContractErrors(errorNumber, errorDescription);
            ctrStatus.Status = statusCode;

            return ctrStatus;
        }


        #endregion

        #region Service Initiation

        /// <summary>
        /// Sets up and performs authentication on the ServiceContext singleton of the Service Channel.
        /// </summary>
        /// <returns>Null if the service initiation succeeds, otherwise an Service Channel interface operation status.</returns>
        protected virtual Contracts.OperationStatus InitiateServiceContext()
        {
            try
            {
                // The default log type mode to be used is Error 
                // to avoid populating the logfile with unimportant messages.
                ServiceContext.Create(false, ClientAuthenticationType.Internal, "", "", new TextLogger("ServiceChannelServerLog", Application.ServerLogFolder),
                                      Application.GetMessageLogFileName(), LogType.Error);

                // Set after Create so it applies to the context just made current.
                ServiceContext.Current.MessageLogEnabled = Application.MessageLogEnabled;

                // Null signals success; callers must check for a non-null status before
                // continuing.
                return null;
            }
            catch (Exception ex)
            {
                // A fresh logger is built here because ServiceContext.Current may not exist when
                // Create itself failed.
                TextLogger logger = new TextLogger("ServiceChannelServerLog", Application.ServerLogFolder);
                logger.Log(ex, "Exception occurred during service initiation [Authorisation + ServiceContext.Create()] in " + GetCallingMethodName(), LogType.Error);

                // Initiation failures always report -200003 with the exception message as the
                // description.
                return CreateContractStatus(-200003, ex.Message, Contracts.OperationStatusEnum.Error);
            }
        }
        #endregion
    }
    #endregion

    #region Native service
    /// <summary>
    /// Overrides context setup with the same steps as the base and adds conversions to the error
    /// items carried by ServiceChannelException.
    /// </summary>
    public class ServiceChannelServiceNative : ServiceChannelService
    {
        #region Utility methodes

        /// <summary>
        /// Maps error items of the Service Channel Business Definitions to error items of the
        /// corresponding Service Channel Exception Definitions.
        /// </summary>
        protected List<Base.ServiceChannelException.ErrorItem> ConvertToExceptionErrors(IEnumerable<Business.Definitions.Custom.ErrorItem> busErrors)
        {
            List<Base.ServiceChannelException.ErrorItem> exceptionErrors = new List<Base.ServiceChannelException.ErrorItem>();
            foreach (var err in busErrors)
            {
                // Descriptions are copied unchanged; unlike the contract conversion, no ErrorUtil
                // lookup is applied.
                exceptionErrors.Add(new Base.ServiceChannelException.ErrorItem(err.ErrorNumber, err.ErrorDescription));
            }

            return exceptionErrors;
        }


        /// <summary>
        /// Maps error items of the Service Channel Business Contract Definitions to error
        /// items of the corresponding Service Channel Exception Definitions.
        /// </summary>
        protected List<Base.ServiceChannelException.ErrorItem> ConvertToExceptionErrors(IEnumerable<Contracts.ErrorItem> contractErrors)
        {
            List<Base.ServiceChannelException.ErrorItem> exceptionErrors = new List<Base.ServiceChannelException.ErrorItem>();
            foreach (var err in contractErrors)
            {
                // Takes items already in contract form, so their descriptions are whatever the
                // contract conversion produced.
                exceptionErrors.Add(new Base.ServiceChannelException.ErrorItem(err.ErrorNumber, err.ErrorDescription));
            }

            return exceptionErrors;
        }
        #endregion

        #region Service Initiation

        /// <summary>
        /// Sets up and performs authentication on the ServiceContext singleton of the Service Channel.
        /// </summary>
        /// <returns>Null if the service initiation succeeds, otherwise an Service Channel interface operation status.</returns>
        protected override Contracts.OperationStatus InitiateServiceContext()
        {
            try
            {
                // The default log type mode to be used is Error 
                // to avoid populating the logfile with unimportant messages.
                ServiceContext.Create(false, ClientAuthenticationType.Internal, "", "", new TextLogger("ServiceChannelServerLog", Application.ServerLogFolder), 
                                      Application.GetMessageLogFileName(), LogType.Error);

                ServiceContext.Current.MessageLogEnabled = Application.MessageLogEnabled;

                return null;
            }
            catch (Exception ex)
            {
                TextLogger logger = new TextLogger("ServiceChannelServerLog", Application.ServerLogFolder);
                logger.Log(ex, "Exception occurred during service initiation [Authorisation + ServiceContext.Create()] in " + GetCallingMethodName(), LogType.Error);

                // Same -200003 failure status as the base class, so clients see one code for
                // initiation failures.
                return CreateContractStatus(-200003, ex.Message, Contracts.OperationStatusEnum.Error);
            }
        }
        #endregion
    }
    #endregion

    #region Version 1 of any Service Channel WCF service

    /// <summary>
    /// Client base class that deals with core issues regarding service communication of Service Channel client requests.
    /// </summary>
    public abstract class ServiceChannelServiceV1 : ServiceChannelService
    {
        #region Constructor
        protected ServiceChannelServiceV1()
        {
            
        }
        #endregion

        #region Utility methodes

        /// <summary>
        /// Maps error items of the Service Channel Business Definitions to error items of the
        /// corresponding Service Channel Contract Definitions.
        /// </summary>
        protected Contracts.v1.ErrorItem[] ConvertToContractErrors(IEnumerable<Business.Definitions.Custom.ErrorItem> busErrors)
        {
            List<Contracts.v1.ErrorItem> contractErrors = new List<Contracts.v1.ErrorItem>();

            foreach (var err in busErrors)
            {
                // Version 1 contract errors carry the business description unchanged, without the
                // ErrorUtil lookup used by the base class.
                contractErrors.Add(new Contracts.v1.ErrorItem()
                {
                    ErrorNumber = err.ErrorNumber,
                    ErrorDescription = err.ErrorDescription
                });
            }

            return contractErrors.ToArray();
        }

        /// <summary>
        /// Maps error items of the Service Channel Business Definitions to error items of the
        /// corresponding Service Channel Contract Definitions.
        /// </summary>
        protected Contracts.v1.ErrorItem[] CreateContractErrors(int errNumber, string errDescription)
        {
            // The error is built through ServiceContext.CreateError, so its number and description
            // come back from that call rather than straight from the arguments.
            Business.Definitions.Custom.ErrorItem err = ServiceContext.CreateError(errNumber, errDescription);

            return new Contracts.v1.ErrorItem[1] { new Contracts.v1.ErrorItem() { ErrorNumber = err.ErrorNumber, ErrorDescription = err.ErrorDescription } };
        }

        /// <summary>
        /// Maps error items of the Service Channel Business Object Definitions to error items of the
        /// corresponding Service Channel Contract Definitions.
        /// </summary>
        protected Contracts.v1.OperationStatus CreateContractStatus(IEnumerable<Business.Definitions.Custom.ErrorItem> busErrors, Contracts.v1.OperationStatusEnum statusCode)
        {
            Contracts.v1.OperationStatus ctrStatus = new Contracts.v1.OperationStatus();

            ctrStatus.Errors = ConvertToContractErrors(busErrors);
            ctrStatus.Status = statusCode;

            return ctrStatus;
        }

        /// <summary>
        /// Single-error shortcut for version 1 statuses.
        /// </summary>
        protected Contracts.v1.OperationStatus CreateContractStatus(int errorNumber, string errorDescription, Contracts.v1.OperationStatusEnum statusCode)
        {
            Contracts.v1.OperationStatus ctrStatus = new Contracts.v1.OperationStatus();

            ctrStatus.Errors = CreateContractErrors(errorNumber, errorDescription);
            ctrStatus.Status = statusCode;

            return ctrStatus;
        }

        #endregion

        #region Conversions of messages

        /// <summary>
        /// This function performs only a conversion of a messageContract returned by a WCF
        /// operation from the fixed message type to a Business Object defintion of a message.
        /// It does not create watcher items or any other generic properties of a message.
        /// </summary>
        protected Business.Definitions.Custom.Message ConvertToBusMessage(SCHmessage contractMessage)
        {
            Dictionary<string, MessageData> busMessageData = new Dictionary<string, MessageData>();

            // Keys must be unique within a message; the dictionary is keyed by the data item key.
            foreach (var msgData in contractMessage.DataItems)
            {
                // A duplicate key aborts the whole conversion with -204000 rather than keeping the
                // first or last value.
                if (busMessageData.ContainsKey(msgData.Key))
                {
                    // It is an error if there are more than one key value for a unique key in a message.
                    throw new ServiceChannelException(-204000);
                }

                busMessageData.Add(msgData.Key, new MessageData(msgData.Key, msgData.Value));
            }

            // Only ID, type name, creation time and data are carried over; no watchers or other
            // generic properties are added.
            return new Business.Definitions.Custom.Message(contractMessage.MessageID, contractMessage.MsgTypeName, contractMessage.Created, busMessageData);
        }

        /// <summary>
        /// This function performs only a conversion of a collection of messageContracts returned 
        /// by a WCF operation from the fixed message type to a Business Object defintion of a 
        /// IEnumerable of messages. It does not create watcher items or any other generic 
        /// properties of each message.
        /// </summary>
        protected Business.Definitions.Custom.Message[] ConvertToBusMessages(IEnumerable<SCHmessage> contractMessages)
        {
            // Null input maps to null, while an empty collection maps to an empty array.
            if (contractMessages == null)
            {
                return null;
            }

            List<Business.Definitions.Custom.Message> busMessages = new List<Business.Definitions.Custom.Message>();
            foreach (var msg in contractMessages)
            {
                busMessages.Add(ConvertToBusMessage(msg));
            }

            return busMessages.ToArray();
        }

        /// <summary>
        /// This function performs a conversion of a message to a WCF messageContract used
        /// by WCF operations returning messages of the fixed Service Channel Message Type.
        /// </summary>
        protected SCHmessage ConvertToContractMessage(Business.Definitions.Custom.Message busMessage)
        {
            SCHmessage contractMessage = new SCHmessage();

            SCHmessageDataItem ctrMsgDataItem;
            List<SCHmessageDataItem> ctrMsgDataItems = new List<SCHmessageDataItem>();
            // Data items follow the dictionary's enumeration order, which callers must not rely on
            // as the original key order.
            foreach (var msgData in busMessage.Data.Values)
            {
                ctrMsgDataItem = new SCHmessageDataItem();
                ctrMsgDataItem.Key = msgData.Key;
                ctrMsgDataItem.Value = msgData.Value;

                ctrMsgDataItems.Add(ctrMsgDataItem);
            }

            contractMessage.MessageID = busMessage.ID;
            contractMessage.MsgTypeName = busMessage.MessageTypeName;
            contractMessage.Created = busMessage.Created;
            contractMessage.DataItems = ctrMsgDataItems.ToArray();

            return contractMessage;
        }

        /// <summary>
        /// This function performs a conversion of a collection of messages to WCF messageContracts used
        /// by WCF operations returning messages of the fixed Service Channel Message Type.
        /// </summary>
        protected SCHmessage[] ConvertToContractMessages(IEnumerable<Business.Definitions.Custom.Message> busMessages)
        {
            // Both null and empty input return null, so clients receive no array rather than an
            // empty one. Count() may enumerate the sequence once before the loop enumerates it
            // again.
            if (busMessages == null || busMessages.Count() == 0)
            {
                return null;
            }

            List<SCHmessage> contractMessages = new List<SCHmessage>();

            foreach (var msg in busMessages)
            {
                contractMessages.Add(ConvertToContractMessage(msg));
            }

            return contractMessages.ToArray();
        }

        /// <summary>
        /// This function performs a conversion of a watch item contracts used by WCF operations 
        /// to the corresponding MessageWatch object in the WSCLogic business layer. This operation
        /// only deals with fixed Service Channel Messages, as this is the only type of messages the
        /// native Service Channel clients can request.
        /// </summary>
        protected MessageWatch ConvertToBusMessageWatch(SCHwatchItem contractWatchItem)
        {
            List<MatchExpression> matches = new List<MatchExpression>();

            // Each match expression keeps its operator by name; the name is passed on as given.
            foreach (var matchExpr in contractWatchItem.MatchExpressions)
            {
                matches.Add(new MatchExpression(new MessageData(matchExpr.Data.Key, matchExpr.Data.Value), matchExpr.OperatorName));
            }

            Guid idWatchItem;
            // SessionID must parse as a Guid to become the watch ID.
            if (Base.GuidUtil.GuidTryParse(contractWatchItem.SessionID, out idWatchItem))
            {
                return new MessageWatch(idWatchItem, contractWatchItem.MsgTypeName, matches);
            }

            // A bad SessionID is recorded as error -204001 on the current context and yields null
            // instead of throwing.
            ServiceContext.Current.AddErrAndLog(-204001, 
                                                "Incoming string ('" + contractWatchItem.SessionID + "') cannot be converted to a guid.",
                                                LogType.Error);

            // Callers must handle null; the collection conversion drops such items.
            return null;
        }

        /// <summary>
        /// This function performs a conversion of a collection of watch item contracts used by WCF operations 
        /// to a collection of MessageWatch objects in the WSCLogic business layer. This operation
        /// only deals with fixed Service Channel Messages, as this is the only type of messages the
        /// native Service Channel clients can request.
        /// </summary>
        protected MessageWatch[] ConvertToBusMessageWatchers(IEnumerable<SCHwatchItem> contractWatchItems)
        {
            // Null input maps to null; an empty collection maps to an empty array.
            if (contractWatchItems == null)
            {
                return null;
            }

            List<MessageWatch> busMessageWatchItems = new List<MessageWatch>();
            MessageWatch busMessageWatchItem;
            foreach (var nfyReqItem in contractWatchItems)
            {
                busMessageWatchItem = ConvertToBusMessageWatch(nfyReqItem);
                // Watch items whose SessionID failed to parse are skipped silently here; their
                // errors are only on the service context, so the result can be shorter than the
                // input.
                if (busMessageWatchItem != null)
                {
                    busMessageWatchItems.Add(busMessageWatchItem);
                }
            }

            return busMessageWatchItems.ToArray();
        }

        #endregion

        #region Conversion Utilities

        /// <summary>
        /// Maps the WSCLogic client objects into their equivalent fixed Service Channel 
        /// WCF contracts.
        /// </summary>
        protected Contracts.v1.SCHclient ConvertToContractClient(Business.Definitions.Custom.ServiceChannelClient busClient)
        {
            Contracts.v1.SCHclient contractClient = new Contracts.v1.SCHclient();

            contractClient.ClientName = busClient.Name;
            // MemberGroups stays at the contract default when the client has none.
            if (busClient.MemberGroups != null)
            {
                contractClient.MemberGroups = busClient.MemberGroups.ToArray();
            }

            return contractClient;
        }

        /// <summary>
        /// Maps the WSCLogic client objects into their equivalent fixed Service Channel 
        /// WCF contracts.
        /// </summary>
        protected Contracts.v1.SCHclient[] ConvertToContractClients(IEnumerable<Business.Definitions.Custom.ServiceChannelClient> busClients)
        {
            // Null input maps to null; an empty collection maps to an empty array.
            if (busClients == null)
            {
                return null;
            }

            List<Contracts.v1.SCHclient> contractClients = new List<Contracts.v1.SCHclient>();
            foreach (var client in busClients)
            {
                contractClients.Add(ConvertToContractClient(client));
            }

            return contractClients.ToArray();
        }

        /// <summary>
        /// Maps the WSCLogic MatchOperator objects into their equivalent fixed Service Channel 
        /// WCF contracts.
        /// </summary>
        protected Contracts.v1.MatchOperator ConvertToContractMatchOperator(Business.Definitions.Custom.MatchOperator busOperator)
        {
            return new Contracts.v1.MatchOperator() { Name = busOperator.Name, Description = busOperator.Description };
        }

        /// <summary>
        /// Maps the WSCLogic MatchOperator objects into their equivalent fixed Service Channel 
        /// WCF contracts.
        /// </summary>
        protected Contracts.v1.MatchOperator[] ConvertToContractMatchOperators(IEnumerable<Business.Definitions.Custom.MatchOperator> busOperators)
        {
            // Null input maps to null; an empty collection maps to an empty array.
            if ( busOperators == null)
            {
                return null;
            }

            List<Contracts.v1.MatchOperator> contractMatchOperators = new List<Contracts.v1.MatchOperator>();

            foreach (var matchOperator in busOperators)
            {
                contractMatchOperators.Add(ConvertToContractMatchOperator(matchOperator));
            }

            return contractMatchOperators.ToArray();
        }

        #endregion

        #region Service Initiation

        /// <summary>
        /// contextName and feature are accepted but not used in this setup. contextInitiated tells
        /// the caller whether ServiceContext.Current can be used.
        /// </summary>
        protected Contracts.v1.OperationStatus InitiateServiceContext(string contextName, Business.Components.Application.ServiceFeature feature, out bool contextInitiated)
        {
            try
            {
                // The default log type mode to be used is Error 
                // to avoid populating the logfile with unimportant messages.
                ServiceContext.Create(false, ClientAuthenticationType.None, "", "", new TextLogger("ServiceChannelServerLog", Application.ServerLogFolder),
                                      Application.GetMessageLogFileName(), LogType.Error);

                ServiceContext.Current.MessageLogEnabled = Application.MessageLogEnabled;

                // Set only after Create and the log setting both succeed.
                contextInitiated = true;

                return null;
            }
            catch (Exception ex)
            {
                TextLogger logger = new TextLogger("ServiceChannelServerLog", Application.ServerLogFolder);
                logger.Log(ex, "Exception occurred during service initiation [Authorisation + ServiceContext.Create()] in " + GetCallingMethodName(), LogType.Error);

                // The out parameter must be assigned on the failure path too; false tells the
                // caller not to touch ServiceContext.Current.
                contextInitiated = false;

                return CreateContractStatus(-200003, ex.Message, Contracts.v1.OperationStatusEnum.Error);
            }
        }
        #endregion
    }
    #endregion
}
