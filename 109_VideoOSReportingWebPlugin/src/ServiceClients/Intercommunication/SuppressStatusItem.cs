using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SuppressStatusItem", Namespace = "http://videoos.net/2/CentralServerConfigurationCommand")]
    public class SuppressStatusItem : object, IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private string CommentField;
        private System.Guid SourceIdField;
        private string SourceNameField;
        private System.Guid SuppressStatusItemIdField;
        private DateTime TimeField;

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
        public string Comment
        {
            get
            {
                return this.CommentField;
            }
            set
            {
                this.CommentField = value;
            }
        }

        [DataMember]
        public System.Guid SourceId
        {
            get
            {
                return this.SourceIdField;
            }
            set
            {
                this.SourceIdField = value;
            }
        }

        [DataMember]
        public string SourceName
        {
            get
            {
                return this.SourceNameField;
            }
            set
            {
                this.SourceNameField = value;
            }
        }

        [DataMember]
        public System.Guid SuppressStatusItemId
        {
            get
            {
                return this.SuppressStatusItemIdField;
            }
            set
            {
                this.SuppressStatusItemIdField = value;
            }
        }

        [DataMember]
        public DateTime Time
        {
            get
            {
                return this.TimeField;
            }
            set
            {
                this.TimeField = value;
            }
        }
    }
}
