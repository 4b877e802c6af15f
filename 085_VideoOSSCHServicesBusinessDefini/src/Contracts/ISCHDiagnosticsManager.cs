/*
 * Declares a WCF diagnostics contract of parameterless operations, plus Ping with one argument,
 * that report server, process, configuration and assembly details and exercise the text and
 * Windows event loggers. It also declares a status enum in a shared common data-contract
 * namespace.
 */
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Net.Security;

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts
{
    /// <summary>
    /// SessionMode.NotAllowed rejects session-capable bindings, so every call stands alone and
    /// nothing carries over between calls on one proxy.
    /// </summary>
    [ServiceContract(Namespace = "urn:videoos:contracts:servicechannel:diagnostics", 
                     SessionMode = SessionMode.NotAllowed)]
    public interface ISCHDiagnosticsManager
    {
        /// <summary>
        /// ProtectionLevel.None on each operation requires no message-level signing or encryption,
        /// and no operation here takes an identity token.
        /// </summary>
        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        GetServerInfoMsgOut GetServerInfo();

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        GetIdentitiesMsgOut GetIdentities();

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        GetServerAppDataMsgOut GetServerAppData();

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        GetSessionMsgIndicatorDataMsgOut GetSessionMsgIndicatorData();

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        GetProcessDetailsMsgOut GetProcessDetails();

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        GetConfigSettingsMsgOut GetConfigSettings();

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        TestTextLoggerMsgOut TestTextLogger();

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        TestWindowsEventLoggerMsgOut TestWindowsEventLogger();

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        PingMsgOut Ping(string pingText);

        [OperationContract(ProtectionLevel = ProtectionLevel.None)]
        GetAssemblyInfoMsgOut GetAssemblyInfo();
    }

    /// <summary>
    /// No EnumMember sets a Value, so members serialize by name, and renaming one breaks clients
    /// bound to this namespace.
    /// </summary>
    [DataContract(Namespace = "urn:videoos:contracts:servicechannel:common")]
    public enum OperationStatusEnum
    {
        [EnumMember] NotStarted,
        [EnumMember] Enqueued,
        [EnumMember] InProcess,
        [EnumMember] Completed,
        [EnumMember] Failed,
        [EnumMember] Successful,
        [EnumMember] Error
    }
}
