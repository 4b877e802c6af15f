// The data contracts of the event server's intercommunication service that the generated client of this folder
// names and that are missing from the part (report request and results, faults, map object states); written from
// their callers (AlarmDataLayer, LocalReportData, MapObjectState, IntercommunicationCommandAgent).
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "IntercommunicationReportRequest", Namespace = "http://videoos.net/2/CentralServerInterCommunicationCommand")]
    public class IntercommunicationReportRequest : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>Report type (RuleViolation, TimeInState, Rule, Transactions ...).</summary>
        [DataMember]
        public string ReportType { get; set; }

        [DataMember]
        public int Interval { get; set; }

        /// <summary>Extra request data as XML (the step sizes of the double results).</summary>
        [DataMember]
        public string Data { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "IntercommunicationReport", Namespace = "http://videoos.net/2/CentralServerInterCommunicationCommand")]
    public class IntercommunicationReport : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public IntercommunicationReportServer[] Servers { get; set; }

        [DataMember]
        public IntercommunicationReportDateTimeResult[] DateTimeResults { get; set; }

        [DataMember]
        public IntercommunicationReportDoubleResult[] DoubleResults { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "IntercommunicationReportDateTimeResult", Namespace = "http://videoos.net/2/CentralServerInterCommunicationCommand")]
    public class IntercommunicationReportDateTimeResult : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public IntercommunicationReportDateTimeResultData[] Data { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "IntercommunicationReportDateTimeResultData", Namespace = "http://videoos.net/2/CentralServerInterCommunicationCommand")]
    public class IntercommunicationReportDateTimeResultData : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public DateTime Key { get; set; }

        [DataMember]
        public double Value { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "IntercommunicationReportDoubleResultData", Namespace = "http://videoos.net/2/CentralServerInterCommunicationCommand")]
    public class IntercommunicationReportDoubleResultData : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public double Key { get; set; }

        [DataMember]
        public double Value { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "IntercommunicationServiceFault", Namespace = "http://videoos.net/2/CentralServerInterCommunicationCommand")]
    public class IntercommunicationServiceFault : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public string ErrorDescription { get; set; }

        [DataMember]
        public IntercommunicationFaultType ErrorReason { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "MapServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/VideoOS.Central.Server")]
    public class MapServiceFault : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public string ErrorDescription { get; set; }

        [DataMember]
        public FaultType ErrorReason { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "AlarmObjectState", Namespace = "http://videoos.net/2/CentralServerStatusCommand")]
    public class AlarmObjectState : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public int InProgressAlarms { get; set; }

        [DataMember]
        public int NewAlarms { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "DisableObjectState", Namespace = "http://videoos.net/2/CentralServerStatusCommand")]
    public class DisableObjectState : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public DisableAlarmItem[] DisableAlarmItems { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SuppressStatusObjectState", Namespace = "http://videoos.net/2/CentralServerStatusCommand")]
    public class SuppressStatusObjectState : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public SuppressStatusItem[] SuppressStatusItems { get; set; }
    }
}
