/*
 * Holds one analytics event definition for the configuration REST API: identity, a description, a
 * last-modified stamp, a list of source strings and a Relations4 object. Properties bind to the
 * JSON keys named in their attributes, and unknown keys are collected in AdditionalProperties.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591


namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AnalyticsEvents { 
        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        /// <summary>
        /// The timestamp stays a string. No date parsing or time-zone handling happens in this
        /// class, so any comparison has to parse it first.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("lastModified", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastModified { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("description", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
    
        /// <summary>
        /// Each source is a bare string rather than a typed reference. A null list is not written
        /// and an empty list is written as [], while an absent key leaves the property null after
        /// read.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("sourceArray", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SourceArray { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("relations", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relations4 Relations { get; set; }
    
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    
        [global::Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    }
}

#pragma warning restore  108, 114, 472, 628, 1066, 1572, 1573, 1591
