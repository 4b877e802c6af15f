/*
 * Defines the version 1 message, client, error, match operator and status types shared by the main
 * service contracts. Inside Contracts.v1, the name SCHServices resolves to v1.SCHServices before
 * the outer Contracts.SCHServices, so these types use the main:common:1 namespace.
 */
using System;
using System.Runtime.Serialization;

//----------------------------------------------------------------------
// COMMON (urn:videoos:contracts:servicechannel:main:common:1) NAMESPACE CLASSES
//----------------------------------------------------------------------

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1
{
   /// <summary>
   /// MessageID has the same int type as Message.ID, and DataItems is the array counterpart of
   /// Message's Data dictionary.
   /// </summary>
   [DataContract(Namespace = SCHServices.CommonNamespace)]
   public class SCHmessage
   {
      [DataMember]
      public int MessageID;

      [DataMember]
      public string MsgTypeName;

      [DataMember]
      public DateTime Created;

      [DataMember]
      public SCHmessageDataItem[] DataItems;
   }

   [DataContract(Namespace = SCHServices.CommonNamespace)]
   public class SCHmessageDataItem
   {
      [DataMember]
      public string Key;

      [DataMember]
      public string Value;
   }

   [DataContract(Namespace = SCHServices.CommonNamespace)]
   public class SCHclient
   {
      [DataMember]
      public string ClientName;

      [DataMember]
      public string[] MemberGroups;
   }

   /// <summary>
   /// Has the same shape as Contracts.ErrorItem but is a separate type in a different XML
   /// namespace, so the two don't serialize interchangeably.
   /// </summary>
   [DataContract(Namespace = SCHServices.CommonNamespace)]
   public class ErrorItem
	{
      [DataMember]
      public int ErrorNumber;

      [DataMember]
      public string ErrorDescription;
   }

   [DataContract(Namespace = SCHServices.CommonNamespace)]
   public class MatchOperator
   {
      [DataMember]
      public string Name;

      [DataMember]
      public string Description;
   }

   [DataContract(Namespace = SCHServices.CommonNamespace)]
   public class OperationStatus
   {
      [DataMember]
      public OperationStatusEnum Status;

      [DataMember]
      public ErrorItem[] Errors;
   }
}
