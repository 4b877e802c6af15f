using System.ServiceModel;
using System.Runtime.Serialization;
using System.Net.Security;

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1
{
    [ServiceContract(Namespace = "urn:videoos:contracts:servicechannel:main:operationinfo:1",
                     SessionMode = SessionMode.NotAllowed)]
    public interface ISCHOperationInfoManager
    {
        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        GetConnectedClientsMsgOut GetConnectedClients(string identityToken);

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        GetAllMatchOperatorsMsgOut GetAllMatchOperators(string identityToken);
    }

    /// <summary>
    /// This has the same name as the diagnostics enum (which also has Successful) but a different namespace, so the
    /// two are separate types on the wire.
    /// </summary>
    [DataContract(Namespace = "urn:videoos:contracts:servicechannel:main:common:1")]
    public enum OperationStatusEnum
    {
        [EnumMember] NotStarted,
        [EnumMember] Enqueued,
        [EnumMember] InProcess,
        [EnumMember] Completed,
        [EnumMember] Failed,
        [EnumMember] Error
    }
}
