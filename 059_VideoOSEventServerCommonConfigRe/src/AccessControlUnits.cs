/*
 * Holds one access control unit record for the configuration REST API. Its shape is the same as
 * AccessControlSystems except that Relations is typed Relations2. Properties bind to JSON keys by
 * their JsonProperty names, and unknown keys go into AdditionalProperties.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591


namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AccessControlUnits { 
        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
    
        /// <summary>
        /// Guid is a value type, so NullValueHandling.Ignore never takes effect here. An unset Id
        /// is still written, as Guid.Empty, and a missing id key on read also leaves Guid.Empty.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("ruleGroup", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RuleGroup { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("relations", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relations2 Relations { get; set; }
    
        /// <summary>
        /// The field starts as an empty dictionary, so there is already a place to put unmatched
        /// keys on read. Assigning through the setter replaces it with a dictionary the caller
        /// supplies.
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
