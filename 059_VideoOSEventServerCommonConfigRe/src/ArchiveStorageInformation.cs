/*
 * Holds a usage snapshot for archive storage: whether any tables hold data, a last-updated stamp,
 * the used and locked used space, and a Relations6 object. Unlike most records in this namespace
 * it has no id or name. Unknown JSON keys are kept in AdditionalProperties.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591


namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ArchiveStorageInformation { 
        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
    
        /// <summary>
        /// This flag is carried as an enum name through StringEnumConverter, not as a bool, so its
        /// JSON value is a string. An unrecognised string on read throws.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("anyTablesWithData", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public ArchiveStorageInformationAnyTablesWithData AnyTablesWithData { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("lastUpdated", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastUpdated { get; set; }
    
        /// <summary>
        /// Both space figures are 32-bit ints. A JSON number larger than int.MaxValue makes
        /// deserialization fail, and a missing key reads as 0, which looks the same as a real 0.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("lockedUsedSpace", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int LockedUsedSpace { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("usedSpace", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int UsedSpace { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("relations", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relations6 Relations { get; set; }
    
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
