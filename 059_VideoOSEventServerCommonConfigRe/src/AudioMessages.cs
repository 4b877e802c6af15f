/*
 * Holds one audio message record for the configuration REST API: identity, a description, a
 * last-modified stamp, an original file name string and a Relations7 object. Only these
 * descriptive fields are part of the type; it has no property that holds audio data.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591


namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AudioMessages { 
        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("description", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("lastModified", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastModified { get; set; }
    
        /// <summary>
        /// Only the name is carried here. A null value is left out of the written JSON, and an
        /// explicit null on read throws.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("originalFileName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OriginalFileName { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("relations", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relations7 Relations { get; set; }
    
        /// <summary>
        /// Unmatched JSON keys collect here on read and are written back on serialization, which
        /// keeps unknown fields across a round trip.
        /// </summary>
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
