/*
 * Declares the message creator response: an operation status plus the number of session messages
 * created, in the messagecreator:1 namespace.
 */
using System.Runtime.Serialization;

//----------------------------------------------------------------------
// MESSAGE CREATOR (urn:videoos:contracts:servicechannel:main:messagecreator:1) NAMESPACE CLASSES
//----------------------------------------------------------------------

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1
{
   [DataContract(Namespace = SCHServices.MessageCreatorNamespace)]
   public class CreateMessagesMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;

      [DataMember]
      public int NoofSessionMessagesCreated;
   }
}
