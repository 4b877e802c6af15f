using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "IntercommunicationReportDoubleResult", Namespace = "http://videoos.net/2/CentralServerInterCommunicationCommand")]
    public class IntercommunicationReportDoubleResult : object, IExtensibleDataObject
    {

        private ExtensionDataObject extensionDataField;

        private IntercommunicationReportDoubleResultData[] DataField;

        private System.Guid IdField;

        private string NameField;

        private int StepSizeField;

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return extensionDataField;
            }
            set
            {
                extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public IntercommunicationReportDoubleResultData[] Data
        {
            get
            {
                return DataField;
            }
            set
            {
                DataField = value;
            }
        }

        [DataMemberAttribute()]
        public System.Guid Id
        {
            get
            {
                return IdField;
            }
            set
            {
                IdField = value;
            }
        }

        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return NameField;
            }
            set
            {
                NameField = value;
            }
        }

        [DataMemberAttribute()]
        public int StepSize
        {
            get
            {
                return StepSizeField;
            }
            set
            {
                StepSizeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "IntercommunicationReportServer", Namespace = "http://videoos.net/2/CentralServerInterCommunicationCommand")]
    public class IntercommunicationReportServer : object, IExtensibleDataObject
    {

        private ExtensionDataObject extensionDataField;

        private string AddressField;

        private System.Guid IdField;

        private bool IncludedField;

        private string NameField;

        private string StateField;

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return extensionDataField;
            }
            set
            {
                extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public string Address
        {
            get
            {
                return AddressField;
            }
            set
            {
                AddressField = value;
            }
        }

        [DataMemberAttribute()]
        public System.Guid Id
        {
            get
            {
                return IdField;
            }
            set
            {
                IdField = value;
            }
        }

        [DataMemberAttribute()]
        public bool Included
        {
            get
            {
                return IncludedField;
            }
            set
            {
                IncludedField = value;
            }
        }

        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return NameField;
            }
            set
            {
                NameField = value;
            }
        }

        [DataMemberAttribute()]
        public string State
        {
            get
            {
                return StateField;
            }
            set
            {
                StateField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class InterCommunicationCommandClient : System.ServiceModel.ClientBase<IInterCommunicationCommand>, IInterCommunicationCommand
    {


        public InterCommunicationCommandClient()
        {
        }

        public InterCommunicationCommandClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public InterCommunicationCommandClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public InterCommunicationCommandClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public InterCommunicationCommandClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public MapObjectState[] GetStatus(InterCommunicationUserID[] userIDs, string ID)
        {
            return base.Channel.GetStatus(userIDs, ID);
        }

        public void ReloadConfiguration()
        {
            base.Channel.ReloadConfiguration();
        }

        public bool IsReloadConfigurationStarted()
        {
            return base.Channel.IsReloadConfigurationStarted();
        }

        public bool IsReloadConfigurationDone()
        {
            return base.Channel.IsReloadConfigurationDone();
        }

        public int ReloadConfigurationProgress()
        {
            return base.Channel.ReloadConfigurationProgress();
        }

        public InterCommunicationUserID GetServiceAccount()
        {
            return base.Channel.GetServiceAccount();
        }

        public IntercommunicationReport GenerateReportToken(string token, string culture, string timeZoneId, IntercommunicationReportRequest request, int timeout)
        {
            return base.Channel.GenerateReportToken(token, culture, timeZoneId, request, timeout);
        }

        public IntercommunicationReport GenerateReportUserId(InterCommunicationUserID userId, string culture, string timeZoneId, IntercommunicationReportRequest request, Guid[] serverIds , int timeout)
        {
            return base.Channel.GenerateReportUserId(userId, culture, timeZoneId, request, serverIds, timeout);
        }
    }
}
