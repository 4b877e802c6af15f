/*
 * Holds the four XML namespace strings of the version 1 contracts, each ending in :1. The v1
 * classes pick these up by the name SCHServices.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1
{
   public class SCHServices
   {
      public const string CommonNamespace = "urn:videoos:contracts:servicechannel:main:common:1";
      public const string MessageCreatorNamespace = "urn:videoos:contracts:servicechannel:main:messagecreator:1";
      public const string MessageWatchNamespace = "urn:videoos:contracts:servicechannel:main:messagewatch:1";    
      public const string OperationInfoNamespace = "urn:videoos:contracts:servicechannel:main:operationinfo:1";
   }
}
