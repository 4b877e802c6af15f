/// <summary>
/// ServiceRegistrationService contract
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01", ConfigurationName="IServiceRegistrationService")]
public interface IServiceRegistrationService {
    
    /// <summary>
    /// Gets the registered services
    /// </summary>
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/GetServices", ReplyAction="http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/GetServicesResponse")]
    System.Threading.Tasks.Task<videoos.net._2.XProtectCSServiceRegistration.ServiceInfo[]> GetServicesAsync();
}

namespace videoos.net._2.XProtectCSServiceRegistration {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// ServiceInfo
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.videoos.net/2/XProtectCSServiceRegistration")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(videoos.net._2.XProtectCSServiceRegistration.SapiServiceInfo))]
    public partial class ServiceInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Uri AddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServiceTypeField;
        
        /// <summary>
        /// Gets or sets the ExtensionData
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Address
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Uri Address {
            get {
                return this.AddressField;
            }
            set {
                this.AddressField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public System.Guid Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the ServiceType
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ServiceType {
            get {
                return this.ServiceTypeField;
            }
            set {
                this.ServiceTypeField = value;
            }
        }
    }
}

namespace videoos.net._2.XProtectCSServiceRegistration {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// SapiServiceInfo
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.videoos.net/2/XProtectCSServiceRegistration")]
    [System.SerializableAttribute()]
    public partial class SapiServiceInfo : videoos.net._2.XProtectCSServiceRegistration.ServiceInfo {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SapiTypeField;
        
        /// <summary>
        /// Gets or sets the ExtensionData
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public new System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the SapiType
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string SapiType {
            get {
                return this.SapiTypeField;
            }
            set {
                this.SapiTypeField = value;
            }
        }
    }
}
