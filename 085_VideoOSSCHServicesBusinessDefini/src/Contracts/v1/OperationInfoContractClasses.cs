/*
 * Declares the operation info replies: connected clients with their member groups, and all match
 * operators. Each is paired with an operation status, in the operationinfo:1 namespace.
 */
using System.Runtime.Serialization;

//----------------------------------------------------------------------
// OPERATION INFO (urn:videoos:contracts:servicechannel:main:operationinfo:1) NAMESPACE CLASSES
//----------------------------------------------------------------------

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1
{
   [DataContract(Namespace = SCHServices.OperationInfoNamespace)]
   public class GetConnectedClientsMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;

      /// <summary>
      /// SCHclient mirrors ServiceChannelClient, with an array in place of its List&lt;string&gt;
      /// MemberGroups.
      /// </summary>
      [DataMember]
      public SCHclient[] Clients;
   }

   [DataContract(Namespace = SCHServices.OperationInfoNamespace)]
   public class GetAllMatchOperatorsMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public MatchOperator[] MatchOperators;
   }
}
