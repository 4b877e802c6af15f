using System;
using VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1;
using BC = VideoOS.SCH.Services.Business.Components;
using Feature = VideoOS.SCH.Services.Business.Components.Application.ServiceFeature;

namespace VideoOS.SCH.Services.Interfaces.Web
{
    /// <summary>
    /// Sessions, message watches and polling for messages.
    /// </summary>
    public class MessageWatchManager : ServiceChannelWebService, ISCHMessageWatchManager
    {
        public BeginSessionMsgOut BeginSession(string clientName, string identityToken)
        {
            var result = new BeginSessionMsgOut();
            result.CurrentStatus = Execute(Feature.BeginSession, () =>
            {
                Guid sessionID;
                // The recommended interval is an out argument written straight into the result, so
                // it is set whenever BeginSession returns, even on failure.
                bool success = new BC.Session().BeginSession(clientName, out sessionID, out result.RecommendedMsgChkIntervalInMs);
                // On failure SessionID stays null rather than carrying an empty Guid string.
                result.SessionID = success ? sessionID.ToString() : null;
                return success;
            });
            return result;
        }

        public OperationStatus EndSession(string sessionID, string identityToken)
        {
            return Execute(Feature.EndSession, () =>
            {
                Guid id;
                // When TryGetSessionID fails, && skips EndSession and the lambda returns false.
                return TryGetSessionID(sessionID, out id) && new BC.Session().EndSession(id);
            });
        }

        public OperationStatus AddMessageWatch(string sessionID, string messageTypeName, string identityToken)
        {
            return Execute(Feature.AddMessageWatch, () =>
            {
                Guid id;
                if (!TryGetSessionID(sessionID, out id))
                {
                    return false;
                }
                // AddMessageWatch returns nothing here, so unlike RemoveMessageWatch the outcome
                // comes from NoErrors, not from the component's result.
                new BC.MessageWatch().AddMessageWatch(id, messageTypeName);
                return NoErrors;
            });
        }

        public OperationStatus RemoveMessageWatch(string sessionID, string messageTypeName, string identityToken)
        {
            return Execute(Feature.RemoveMessageWatch, () =>
            {
                Guid id;
                // The component's bool is the outcome, so removing a watch that does not exist
                // reports failure.
                return TryGetSessionID(sessionID, out id) && new BC.MessageWatch().RemoveMessageWatch(id, messageTypeName);
            });
        }

        public AddMatchExpressionsMsgOut AddMatchExpressions(SCHwatchItem[] watchItems, string identityToken)
        {
            var result = new AddMatchExpressionsMsgOut();
            result.CurrentStatus = Execute(Feature.AddMatchExpressions, () =>
            {
                // No session ID is checked in this method; the watch items are passed on after
                // conversion as they are.
                result.NoofExpressionsCreated = new BC.MessageWatch().AddMatchExpressions(ConvertToBusMessageWatchers(watchItems));
                return NoErrors;
            });
            return result;
        }

        public OperationStatus RemoveMatchExpressions(SCHwatchItem[] watchItems, string identityToken)
        {
            return Execute(Feature.RemoveMatchExpressions, () =>
            {
                // As in AddMatchExpressions, no session check is done before the converted items
                // are handed on.
                new BC.MessageWatch().RemoveMatchExpressions(ConvertToBusMessageWatchers(watchItems));
                return NoErrors;
            });
        }

        public OperationStatus ClearMessageWatchers(string sessionID, string identityToken)
        {
            return Execute(Feature.ClearMessageWatchers, () =>
            {
                Guid id;
                if (!TryGetSessionID(sessionID, out id))
                {
                    return false;
                }
                // All watchers of the session are removed, not only one message type.
                new BC.MessageWatch().RemoveMessageWatchers(id);
                return NoErrors;
            });
        }

        public CheckForMessagesMsgOut CheckForMessages(string sessionID, int millisecsToWaitForMsgs, string identityToken)
        {
            var result = new CheckForMessagesMsgOut();
            result.CurrentStatus = Execute(Feature.CheckForMessages, () =>
            {
                Guid id;
                if (!TryGetSessionID(sessionID, out id))
                {
                    return false;
                }
                // millisecsToWaitForMsgs is passed on unchanged, with no range check in this
                // method.
                result.Messages = ConvertToContractMessages(new BC.Message().CheckForMessages(id, millisecsToWaitForMsgs));
                return NoErrors;
            });
            return result;
        }
    }

    /// <summary>
    /// Publishing of messages to the sessions that watch them.
    /// </summary>
    public class MessageCreatorManager : ServiceChannelWebService, ISCHMessageCreatorManager
    {
        public CreateMessagesMsgOut CreateMessages(SCHmessage[] messages, string identityToken)
        {
            var result = new CreateMessagesMsgOut();
            result.CurrentStatus = Execute(Feature.CreateMessages, () =>
            {
                // The count returned is of session messages, one per watching session, not of the
                // input messages.
                result.NoofSessionMessagesCreated = new BC.Message().CreateMessages(ConvertToBusMessages(messages));
                return NoErrors;
            });
            return result;
        }
    }

    /// <summary>
    /// Connected clients and the match operators a watch may use.
    /// </summary>
    public class OperationInfoManager : ServiceChannelWebService, ISCHOperationInfoManager
    {
        public GetConnectedClientsMsgOut GetConnectedClients(string identityToken)
        {
            var result = new GetConnectedClientsMsgOut();
            result.CurrentStatus = Execute(Feature.GetConnectedClients, () =>
            {
                result.Clients = ConvertToContractClients(new BC.Session().GetAllClients());
                // The lambda returns true unconditionally, so only an exception can turn this call
                // into a failure.
                return true;
            });
            return result;
        }

        public GetAllMatchOperatorsMsgOut GetAllMatchOperators(string identityToken)
        {
            var result = new GetAllMatchOperatorsMsgOut();
            result.CurrentStatus = Execute(Feature.GetAllMatchOperators, () =>
            {
                result.MatchOperators = ConvertToContractMatchOperators(new BC.MessageWatch().GetMatchOperators());
                return true;
            });
            return result;
        }
    }
}
