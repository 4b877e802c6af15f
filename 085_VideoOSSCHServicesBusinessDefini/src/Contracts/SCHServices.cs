/*
 * Holds the XML namespace strings that the Contracts data contract attributes reference; changing
 * one changes the wire format.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts
{
   public class SCHServices
   {
      public const string CommonNamespace = "urn:videoos:contracts:servicechannel:common";
      public const string DiagnosticsNamespace = "urn:videoos:contracts:servicechannel:diagnostics";
   }
}
