/*
 * Groups numeric error codes into one enum per area, each area owning a block of a thousand
 * negative values, so a single int identifies both the area and the specific error. The enums are
 * separate types, so nothing in the language stops two of them from sharing a value. Keeping the
 * numbers distinct across all enums is a rule maintainers have to follow by hand when adding
 * codes.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   //---------------------------------------------------------------------------
   // GeneralError (-2 00xxx)
   //---------------------------------------------------------------------------
   public enum GeneralError
   {
      SystemError = -200000,
	  ServiceChannelError = -200001,
      SessionCacheCannotBeUsed = -200002,
      ServiceInitiationFailed = -200003,
      NullArgumentNotAllowed = -200004,
      NullOrEmptyArgumentNotAllowed = -200005
   }
   //---------------------------------------------------------------------------
   // SessionError (-2 01xxx)
   //---------------------------------------------------------------------------
   public enum SessionError
   {
      SessionNotFound = -201000,
      EndSessionFailed = -201001,
      SessionRemoveFailed = -201002,
      /// <summary>
      /// Worked example of the scheme: -201003 splits into the leading -2, area 01 and item 003, so
      /// the next code in this enum would be -201006.
      /// </summary>
      InvalidSessionDataClientName = -201003,
      InvalidSessionDataClientNameTooLong = -201004,
      InvalidSessionDataClientUserNameTooLong = -201005
   }
   //---------------------------------------------------------------------------
   // SecurityError (-2 02xxx)
   //---------------------------------------------------------------------------
   public enum SecurityError
   {
      AnonymousClientNotAllowed = -202000,
      ClientNotAuthorised = -202001,
   }
   //---------------------------------------------------------------------------
   // MessageWatchError (-2 03xxx)
   //---------------------------------------------------------------------------
   public enum MessageWatchError
   {
      MessageWatchAlreadyExists = -203000,
      MessageWatchRemoveFailed = -203001,
      MatchOperatorCannotBeEmpty = -203002,
      InvalidMatchOperatorName = -203003,
      /// <summary>
      /// From this member on, values lie in the -204xxx block beside DataTransformationError's
      /// -204000 and -204001. They don't collide with those two, so a new code in either enum has
      /// to avoid every value already used in that block.
      /// </summary>
      WatchDataKeyDidNotMatchMsgType = -204004,
      InvalidMessageWatchDataMsgTypeName = -204005,
      InvalidMsgWatchDataMsgTypeNameTooLong = -204006,
      MatchDataKeyCannotBeEmpty = -204007,
      MatchDataKeyTooLong = -204008,
      MatchDataValueCannotBeEmpty = -204009,
      MatchDataValueTooLong = -204010
    }
   //---------------------------------------------------------------------------
   // DataTransformationError (-2 04xxx)
   //---------------------------------------------------------------------------
   public enum DataTransformationError
   {
      MessageDataKeysMustBeUnique = -204000,
      SessionIDCannotBeConvertedToGuid = -204001
   }
   //---------------------------------------------------------------------------
   // MessageError (-2 05xxx)
   //---------------------------------------------------------------------------
   public enum MessageError
   {
      InvalidMessageDataMsgTypeName = -205000,
      InvalidMessageDataDataValue = -205001,
      MessageSizeTooBigToFitInOneResponse = -205002,
      InvalidMessageDataValueTooLong = -205003,
      InvalidMessageMsgTypeNameTooLong = -205004,
      InvalidMessageDataNullKey = -205005,
      InvalidMessageDataKeyTooLong = -205006
    }
   //---------------------------------------------------------------------------
   // AppDataError (-2 06xxx)
   //---------------------------------------------------------------------------
   public enum AppDataError
   {
      RefIntegrErrBadMsgRefInSession = -206000,
      RefIntegrErrDelMsgRefInSessFailed = -206001,
      RefIntegrErrBadSessRefInMsgWatch = -206002,
      RefIntegrErrSessToMsgRefAlreadyExist = -206003,
      NullOrEmptyKeyNotAllowed = -206004,
      UniqueKeyCheckFailed = -206005,
      UniqueKeyNotFound = -206006,
      DataRecordNotFound = -206007,
      NullOrEmptyFieldNotAllowed = -206008,
      RefIntegrErrBadSessRefInSessionMsg = -206009,
      SQLSingleRowReturnFailed = -206010
    }
   //---------------------------------------------------------------------------
   // SeviceRegistrationError (-2 07xxx)
   //---------------------------------------------------------------------------
   public enum ServiceRegistrationError
   {
      /// <summary>
      /// This is the only code in its area, so -207001 onward is free for new entries.
      /// </summary>
      GetServicesReturnedEmptyData = -207000
   }  
}
