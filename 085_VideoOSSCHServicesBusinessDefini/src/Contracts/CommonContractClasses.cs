/*
 * Defines the serializable error item and operation status that the diagnostics responses carry as
 * CurrentStatus, placed in the common namespace from Contracts.SCHServices. Classes with the same
 * names exist in Contracts.v1 and in the business layer, as separate types.
 */
using System.Runtime.Serialization;

//----------------------------------------------------------------------
// COMMON (urn:videoos:contracts:servicechannel:common) NAMESPACE CLASSES
//----------------------------------------------------------------------

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts
{
   [DataContract (Namespace = SCHServices.CommonNamespace)]
   public class ErrorItem
	{
      [DataMember]
      public int ErrorNumber;

      [DataMember]
      public string ErrorDescription;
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
