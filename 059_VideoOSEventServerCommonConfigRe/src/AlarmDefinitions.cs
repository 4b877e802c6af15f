/*
 * Describes one alarm definition as exchanged with the configuration REST API: an enabled flag,
 * the event type group and type, the sources, an enable rule with a time profile and enable and
 * disable event lists, and a management timeout with its own event list. It also carries related
 * cameras and map settings, owner, priority, category and trigger events. Enum settings travel as
 * strings through StringEnumConverter. References to other items travel as Path_userDefinedEvents,
 * Path_timeProfiles and Path_cameras objects, and unrecognised keys are kept in
 * AdditionalProperties. Any property may be missing from the JSON, but none may be an explicit
 * null.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591


namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AlarmDefinitions { 
        /// <summary>
        /// Enabled, AutoClose and AssignableToAdmins are bools, so they are always written and read
        /// back as false when their keys are absent. A partially filled object therefore sends
        /// false for each flag it never set.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("enabled", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Enabled { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("description", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
    
        /// <summary>
        /// StringEnumConverter writes the member name instead of the number, and on read it maps
        /// the string back to a member. A string that matches no member makes deserialization
        /// throw. Because the property is a non-nullable enum, an unset value is still written as
        /// the enum's default.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("eventTypeGroup", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public AlarmDefinitionsEventTypeGroup EventTypeGroup { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("eventType", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public AlarmDefinitionsEventType EventType { get; set; }
    
        /// <summary>
        /// A null collection is left out of the output, while an empty one is written as an empty
        /// JSON array, so null and empty differ on the wire. When the key is absent on read, the
        /// property stays null, so check for null before enumerating.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("sourceList", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Path_userDefinedEvents> SourceList { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("enableRule", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public AlarmDefinitionsEnableRule EnableRule { get; set; }
    
        /// <summary>
        /// This nested reference is left null when the key is absent, and it is omitted from output
        /// while null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("timeProfile", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Path_timeProfiles TimeProfile { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("enableEventList", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Path_userDefinedEvents> EnableEventList { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("disableEventList", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Path_userDefinedEvents> DisableEventList { get; set; }
    
        /// <summary>
        /// The timeout is kept as raw text; nothing in this class parses or validates it as a time.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("managementTimeoutTime", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ManagementTimeoutTime { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("managementTimeoutEventList", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Path_userDefinedEvents> ManagementTimeoutEventList { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("relatedCameraList", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Path_cameras> RelatedCameraList { get; set; }
    
        /// <summary>
        /// MapType, RelatedMap, Priority and Category follow the same rules as EventTypeGroup: an
        /// unknown name fails on read, and an unset value is written as the default member.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("mapType", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public AlarmDefinitionsMapType MapType { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("relatedMap", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public AlarmDefinitionsRelatedMap RelatedMap { get; set; }
    
        /// <summary>
        /// Owner here is a plain string, not the Owner class in this namespace.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("owner", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Owner { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("priority", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public AlarmDefinitionsPriority Priority { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("category", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public AlarmDefinitionsCategory Category { get; set; }
    
        /// <summary>
        /// The JSON key is spelled with a lowercase l. This attribute, not the C# property name,
        /// decides the wire name, so renaming the property does not change the key.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("triggerEventlist", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Path_userDefinedEvents> TriggerEventlist { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("autoClose", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool AutoClose { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("assignableToAdmins", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool AssignableToAdmins { get; set; }
    
        /// <summary>
        /// Relations3 belongs to this class; each of the other records binds its own Relations
        /// type.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("relations", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relations3 Relations { get; set; }
    
        /// <summary>
        /// Receives every JSON key that matches none of the names above. On write, its entries are
        /// emitted next to the declared properties, which lets unknown fields survive a
        /// read-modify-write cycle.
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
