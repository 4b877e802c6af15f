/*
 * Declares a sessionless WCF contract with one operation that submits a batch of SCHmessage items
 * with an identity token, without message-level protection.
 */
using System.ServiceModel;
using System.Net.Security;

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1
{
    [ServiceContract(Namespace = "urn:videoos:contracts:servicechannel:main:messagecreator:1",
                     SessionMode = SessionMode.NotAllowed)]
    public interface ISCHMessageCreatorManager
    {
        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        CreateMessagesMsgOut CreateMessages(SCHmessage[] messages, string identityToken);
    }
}
