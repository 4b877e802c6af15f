/*
 * Holds the recurrence settings of an archive schedule: a frequency type with its recurrence
 * factor and interval, a relative interval, a sub-day repetition type and interval, and an active
 * time-of-day window. It has no id, name or relations of its own, and it appears as the
 * ArchiveSchedules property of ArchiveStorages. The values are only carried here; nothing in this
 * class checks that they agree with one another.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591


namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ArchiveSchedules { 
        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
    
        /// <summary>
        /// Sent as the enum member name through StringEnumConverter. An unknown name on read
        /// throws, and an unset value is written as the enum's default.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("frequencyType", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public ArchiveSchedulesFrequencyType FrequencyType { get; set; }
    
        /// <summary>
        /// These int fields cannot be null, so they are never omitted on write, and an unset one
        /// goes out as 0. A JSON number outside the int range fails to deserialize, and an absent
        /// key reads as 0.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("frequencyRecurrenceFactor", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int FrequencyRecurrenceFactor { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("frequencyInterval", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int FrequencyInterval { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("frequencyRelativeInterval", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public ArchiveSchedulesFrequencyRelativeInterval FrequencyRelativeInterval { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("frequencySubDayType", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public ArchiveSchedulesFrequencySubDayType FrequencySubDayType { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("frequencySubDayInterval", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int FrequencySubDayInterval { get; set; }
    
        /// <summary>
        /// The start and end of the active window are doubles whose unit this class does not
        /// define. Nothing here requires the start to come before the end.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("activeStartTimeOfDay", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ActiveStartTimeOfDay { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("activeEndTimeOfDay", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ActiveEndTimeOfDay { get; set; }
    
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
