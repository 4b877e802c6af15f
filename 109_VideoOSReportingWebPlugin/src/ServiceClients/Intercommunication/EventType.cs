using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "EventType", Namespace = "http://videoos.net/2/CentralServerConfigurationCommand")]
    public class EventType : object, IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private string AutoCloseMessageField;
        private System.Guid DefaultSourceKindField;
        private System.Guid GroupIDField;
        private System.Guid IDField;
        private string MessageField;
        private TargetServerType ServerTypeField;
        private System.Guid[] SourceKindsField;

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string AutoCloseMessage
        {
            get
            {
                return this.AutoCloseMessageField;
            }
            set
            {
                this.AutoCloseMessageField = value;
            }
        }

        [DataMember]
        public System.Guid DefaultSourceKind
        {
            get
            {
                return this.DefaultSourceKindField;
            }
            set
            {
                this.DefaultSourceKindField = value;
            }
        }

        [DataMember]
        public System.Guid GroupID
        {
            get
            {
                return this.GroupIDField;
            }
            set
            {
                this.GroupIDField = value;
            }
        }

        [DataMember]
        public System.Guid ID
        {
            get
            {
                return this.IDField;
            }
            set
            {
                this.IDField = value;
            }
        }

        [DataMember]
        public string Message
        {
            get
            {
                return this.MessageField;
            }
            set
            {
                this.MessageField = value;
            }
        }

        [DataMember]
        public TargetServerType ServerType
        {
            get
            {
                return this.ServerTypeField;
            }
            set
            {
                this.ServerTypeField = value;
            }
        }

        [DataMember]
        public System.Guid[] SourceKinds
        {
            get
            {
                return this.SourceKindsField;
            }
            set
            {
                this.SourceKindsField = value;
            }
        }
    }
}
