/*
 * Declares the message watch service's types: the reply to beginning a session, the count of added
 * match expressions, watch items with their expressions, and the reply holding found messages, all
 * in the messagewatch:1 namespace.
 */
using System.Runtime.Serialization;

//----------------------------------------------------------------------
// MESSAGE WATCH (urn:videoos:contracts:servicechannel:main:messagewatch:1) NAMESPACE CLASSES
//----------------------------------------------------------------------

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1
{
   [DataContract(Namespace = SCHServices.MessageWatchNamespace)]
   public class BeginSessionMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      /// <summary>
      /// This is a string, while Session.ID and MessageWatch.SessionID are Guids.
      /// DataTransformationError.SessionIDCannotBeConvertedToGuid is the code for a string that
      /// won't convert.
      /// </summary>
      [DataMember]
      public string SessionID;
      [DataMember]
      public int RecommendedMsgChkIntervalInMs;
   }

   [DataContract(Namespace = SCHServices.MessageWatchNamespace)]
   public class AddMatchExpressionsMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public int NoofExpressionsCreated;
   }

   [DataContract(Namespace = SCHServices.MessageWatchNamespace)]
   public class SCHwatchItem
   {
      [DataMember]
      public string SessionID;

      [DataMember]
      public string MsgTypeName;

      [DataMember]
      public SCHmatchExpression[] MatchExpressions;
   }

   [DataContract(Namespace = SCHServices.MessageWatchNamespace)]
   public class SCHmatchExpression
   {
      /// <summary>
      /// Reuses SCHmessageDataItem, which keeps its own common:1 namespace for Key and Value even
      /// though this class is in messagewatch:1.
      /// </summary>
      [DataMember]
      public SCHmessageDataItem Data;

      [DataMember]
      public string OperatorName;
   }

   [DataContract(Namespace = SCHServices.MessageWatchNamespace)]
   public class CheckForMessagesMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;

      [DataMember]
      public SCHmessage[] Messages;
   }
}
