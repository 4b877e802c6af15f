/*
 * Holds an owner entry with only a display name and a Relations8 object, plus AdditionalProperties
 * for any other keys in the JSON. AlarmDefinitions.Owner is a plain string, not this type.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591


namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Owner { 
        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
    
        /// <summary>
        /// Omitted from output while null. An explicit null relations value in the input throws
        /// because of DisallowNull.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("relations", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relations8 Relations { get; set; }
    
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
