using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "MapObjectState", Namespace = "http://schemas.datacontract.org/2004/07/VideoOS.Central.Server")]
    public class MapObjectState : object, IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private AlarmObjectState AlarmsField;
        private DisableObjectState DisableField;
        private string IDField;
        private System.Guid ServerIDField;
        private System.Guid StateField;
        private SuppressStatusObjectState SuppressStatusField;
        private System.Guid TypeField;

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
        public AlarmObjectState Alarms
        {
            get
            {
                return this.AlarmsField;
            }
            set
            {
                this.AlarmsField = value;
            }
        }

        [DataMember]
        public DisableObjectState Disable
        {
            get
            {
                return this.DisableField;
            }
            set
            {
                this.DisableField = value;
            }
        }

        [DataMember]
        public string ID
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
        public System.Guid ServerID
        {
            get
            {
                return this.ServerIDField;
            }
            set
            {
                this.ServerIDField = value;
            }
        }

        [DataMember]
        public System.Guid State
        {
            get
            {
                return this.StateField;
            }
            set
            {
                this.StateField = value;
            }
        }

        [DataMember]
        public SuppressStatusObjectState SuppressStatus
        {
            get
            {
                return this.SuppressStatusField;
            }
            set
            {
                this.SuppressStatusField = value;
            }
        }

        [DataMember]
        public System.Guid Type
        {
            get
            {
                return this.TypeField;
            }
            set
            {
                this.TypeField = value;
            }
        }
    }
}
