/*
 * Shared types that service operations exchange: a description of the calling client, a numbered
 * error item, and enums of negative application error codes. The codes are arranged in blocks of a
 * thousand, one block per area.
 */
namespace VideoOS.IXVOTEC.Services.Business.Definitions.Custom
{
    /// <summary>
    /// The values are set explicitly, so a stored or transmitted number keeps mapping to the same
    /// member even if the declarations are reordered.
    /// </summary>
    public enum ClientAuthenticationType { Anonymous = 0, Windows = 1, Custom = 2, X509 = 3 }

    /// <summary>
    /// Who the caller of a service operation is; a new instance describes an anonymous caller.
    /// </summary>
    public class ClientSecurityInfo
    {
        public string UserName { get; set; }
        public string UserDomain { get; set; }
        /// <summary>
        /// IsAnonymous and AuthenticationType do not follow UserName. A caller that sets a user
        /// name must also clear IsAnonymous and pick the authentication type, or the instance still
        /// reports an anonymous caller.
        /// </summary>
        public bool IsAnonymous { get; set; } = true;
        public ClientAuthenticationType AuthenticationType { get; set; } = ClientAuthenticationType.Anonymous;
    }

    /// <summary>
    /// Has no parameterless constructor, so both the number and the description must be supplied
    /// when it is created.
    /// </summary>
    public class ErrorItem
    {
        public int ErrorNumber { get; set; }
        public string ErrorDescription { get; set; }

        public ErrorItem(int errorNumber, string errorDescription)
        {
            ErrorNumber = errorNumber;
            ErrorDescription = errorDescription;
        }
    }

    // Application error codes, group -2 0Nxxx each.
    public enum GeneralError { SystemError = -200000, ServiceChannelError = -200001, SessionCacheCannotBeUsed = -200002, ServiceInitiationFailed = -200003, NullArgumentNotAllowed = -200004, NullOrEmptyArgumentNotAllowed = -200005 }
    /// <summary>
    /// Casting an int back gives the member, so (SessionError)(-201000) is SessionNotFound. A code
    /// from another block cast to this enum gives an undefined value rather than an error.
    /// </summary>
    public enum SessionError { SessionNotFound = -201000, EndSessionFailed = -201001, SessionRemoveFailed = -201002, InvalidSessionDataClientName = -201003, InvalidSessionDataClientNameTooLong = -201004, InvalidSessionDataClientUserNameTooLong = -201005 }
    public enum SecurityError { AnonymousClientNotAllowed = -202000, ClientNotAuthorised = -202001 }
    public enum MessageWatchError { MessageWatchAlreadyExists = -203000, MessageWatchRemoveFailed = -203001, MatchOperatorCannotBeEmpty = -203002, InvalidMatchOperatorName = -203003, WatchDataKeyDidNotMatchMsgType = -204004, InvalidMessageWatchDataMsgTypeName = -204005, InvalidMsgWatchDataMsgTypeNameTooLong = -204006, MatchDataKeyCannotBeEmpty = -204007, MatchDataKeyTooLong = -204008, MatchDataValueCannotBeEmpty = -204009, MatchDataValueTooLong = -204010 }
    public enum DataTransformationError { MessageDataKeysMustBeUnique = -204000, SessionIDCannotBeConvertedToGuid = -204001 }
    public enum MessageError { InvalidMessageDataMsgTypeName = -205000, InvalidMessageDataDataValue = -205001, MessageSizeTooBigToFitInOneResponse = -205002, InvalidMessageDataValueTooLong = -205003, InvalidMessageMsgTypeNameTooLong = -205004, InvalidMessageDataNullKey = -205005, InvalidMessageDataKeyTooLong = -205006 }
    public enum AppDataError { RefIntegrErrBadMsgRefInSession = -206000, RefIntegrErrDelMsgRefInSessFailed = -206001, RefIntegrErrBadSessRefInMsgWatch = -206002, RefIntegrErrSessToMsgRefAlreadyExist = -206003, NullOrEmptyKeyNotAllowed = -206004, UniqueKeyCheckFailed = -206005, UniqueKeyNotFound = -206006, DataRecordNotFound = -206007, NullOrEmptyFieldNotAllowed = -206008, RefIntegrErrBadSessRefInSessionMsg = -206009, SQLSingleRowReturnFailed = -206010 }
    public enum ServiceRegistrationError { GetServicesReturnedEmptyData = -207000 }
}
