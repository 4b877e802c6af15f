/*
 * Declares a sessionless WCF contract for message watching. BeginSession takes a client name, and
 * most other operations name a session by a sessionID string. Watches are registered by message
 * type name or through SCHwatchItem match expressions, then polled with CheckForMessages.
 */
using System.ServiceModel;
using System.Net.Security;

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1
{
    /// <summary>
    /// With SessionMode.NotAllowed there is no WCF channel session, so each call must pass the
    /// watch session's ID explicitly.
    /// </summary>
    [ServiceContract(Namespace = "urn:videoos:contracts:servicechannel:main:messagewatch:1",
                     SessionMode = SessionMode.NotAllowed)]
    public interface ISCHMessageWatchManager
    {
        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        BeginSessionMsgOut BeginSession(string clientName, string identityToken);

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        OperationStatus EndSession(string sessionID, string identityToken);

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        OperationStatus AddMessageWatch(string sessionID, string messageTypeName, string identityToken);

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        OperationStatus RemoveMessageWatch(string sessionID, string messageTypeName, string identityToken);

        /// <summary>
        /// These calls take SCHwatchItem arrays and no separate sessionID argument, unlike the
        /// per-type watch operations.
        /// </summary>
        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        AddMatchExpressionsMsgOut AddMatchExpressions(SCHwatchItem[] watchItems, string identityToken);

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        OperationStatus RemoveMatchExpressions(SCHwatchItem[] watchItems, string identityToken);

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        OperationStatus ClearMessageWatchers(string sessionID, string identityToken);

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        CheckForMessagesMsgOut CheckForMessages(string sessionID, int millisecsToWaitForMsgs, string identityToken);
    }
}
