using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;

namespace VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication
{
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="FaultType", Namespace="http://schemas.datacontract.org/2004/07/VideoOS.Central.Server.WebService.Map")]
    public enum FaultType : int
    {
        
        [EnumMemberAttribute()]
        Unknown = 0,
        
        [EnumMemberAttribute()]
        EndpointNotFound = 1,
        
        [EnumMemberAttribute()]
        InvalidToken = 2,
        
        [EnumMemberAttribute()]
        ReferenceExists = 3,
        
        [EnumMemberAttribute()]
        Timestamp = 4,
        
        [EnumMemberAttribute()]
        InvalidID = 5,
        
        [EnumMemberAttribute()]
        InvalidBounds = 6,
        
        [EnumMemberAttribute()]
        MarkedForDeletion = 7,
        
        [EnumMemberAttribute()]
        InvalidTimeout = 8,
        
        [EnumMemberAttribute()]
        InvalidVisualizationState = 9,
        
        [EnumMemberAttribute()]
        ReloadRequired = 10,
        
        [EnumMemberAttribute()]
        InsufficientRights = 11,
        
        [EnumMemberAttribute()]
        InvalidServerID = 12,
        
        [EnumMemberAttribute()]
        InvalidAuthentication = 13,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="IntercommunicationFaultType", Namespace="http://videoos.net/2/CentralServerInterCommunicationCommand")]
    public enum IntercommunicationFaultType : int
    {
        
        [EnumMemberAttribute()]
        Unknown = 0,
        
        [EnumMemberAttribute()]
        InvalidToken = 1,
        
        [EnumMemberAttribute()]
        Unauthorized = 2,
        
        [EnumMemberAttribute()]
        InvalidTimeout = 3,
        
        [EnumMemberAttribute()]
        InvalidTimeZone = 4,
        
        [EnumMemberAttribute()]
        InvalidRequest = 5,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [FlagsAttribute()]
    [DataContractAttribute(Name="TargetServerType", Namespace="http://videoos.net/2/CentralServerConfigurationCommand")]
    public enum TargetServerType : int
    {
        
        [EnumMemberAttribute()]
        XPE = 1,
        
        [EnumMemberAttribute()]
        XPCO = 2,
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://videoos.net/2/CentralServerInterCommunicationCommand", ConfigurationName="VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.IInterCommunicationCommand", SessionMode=SessionMode.NotAllowed)]
    public interface IInterCommunicationCommand
    {
        [OperationContractAttribute(Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GetStatus", ReplyAction="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GetStatusResponse")]
        [FaultContractAttribute(typeof(VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.MapServiceFault), Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GetStatusMapServiceFaultFault", Name="MapServiceFault", Namespace="http://schemas.datacontract.org/2004/07/VideoOS.Central.Server")]
        VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.MapObjectState[] GetStatus(VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.InterCommunicationUserID[] userIDs, string ID);
        
        [OperationContractAttribute(Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/ReloadConfiguration", ReplyAction="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/ReloadConfigurationResponse")]
        void ReloadConfiguration();
        
        [OperationContractAttribute(Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/IsReloadConfigurationStarted", ReplyAction="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/IsReloadConfigurationStartedResponse")]
        bool IsReloadConfigurationStarted();
        
        [OperationContractAttribute(Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/IsReloadConfigurationDone", ReplyAction="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/IsReloadConfigurationDoneResponse")]
        bool IsReloadConfigurationDone();
        
        [OperationContractAttribute(Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/ReloadConfigurationProgress", ReplyAction="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/ReloadConfigurationProgressResponse")]
        int ReloadConfigurationProgress();
        
        [OperationContractAttribute(Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GetServiceAccount", ReplyAction="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GetServiceAccountResponse")]
        VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.InterCommunicationUserID GetServiceAccount();
        
        [OperationContractAttribute(Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GenerateReportToken", ReplyAction="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GenerateReportTokenResponse")]
        [FaultContractAttribute(typeof(VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.IntercommunicationServiceFault), Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GenerateReportTokenIntercommunicationServiceFaultFault", Name="IntercommunicationServiceFault")]
        VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.IntercommunicationReport GenerateReportToken(string token, string culture, string timeZoneId, VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.IntercommunicationReportRequest request, int timeout);
        
        [OperationContractAttribute(Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GenerateReportUserId", ReplyAction="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GenerateReportUserIdResponse")]
        [FaultContractAttribute(typeof(VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.IntercommunicationServiceFault), Action="http://videoos.net/2/CentralServerInterCommunicationCommand/IInterCommunicationComm" +
            "and/GenerateReportUserIdIntercommunicationServiceFaultFault", Name="IntercommunicationServiceFault")]
        VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.IntercommunicationReport GenerateReportUserId(VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.InterCommunicationUserID userId, string culture, string timeZoneId, VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.IntercommunicationReportRequest request, System.Guid[] serverIds, int timeout);
    }

    public delegate MessageHeader MessageHeaderFactoryMethod();
}
