/*
 * Describes one basic user account for the configuration REST API: identity, a description,
 * creation and modification stamps, a sid string, two password-change flags, a status, a lockout
 * end stamp, an external-account flag and a Relations9 object. It has no password property. The
 * three bool flags cannot be null and are always serialized, so a partially filled object sends
 * false for each flag it did not set.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591


namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BasicUsers { 
        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("description", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("createdDate", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CreatedDate { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("lastModified", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastModified { get; set; }
    
        /// <summary>
        /// Sid is an opaque string here; nothing parses or checks its format.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("sid", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Sid { get; set; }
    
        /// <summary>
        /// CanChangePassword and ForcePasswordChange read back as false when their keys are
        /// missing, which cannot be told apart from an explicit false.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("canChangePassword", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool CanChangePassword { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("forcePasswordChange", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ForcePasswordChange { get; set; }
    
        /// <summary>
        /// Serialized as the enum member name. An unrecognised status string in a response makes
        /// deserialization throw instead of falling back to a default.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("status", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public BasicUsersStatus Status { get; set; }
    
        /// <summary>
        /// A raw string stamp. Null is omitted on write, so an unset lockout end does not appear in
        /// the request.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("lockoutEnd", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LockoutEnd { get; set; }
    
        /// <summary>
        /// IsExternal is always written, as false when never set.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("isExternal", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsExternal { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("relations", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relations9 Relations { get; set; }
    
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
