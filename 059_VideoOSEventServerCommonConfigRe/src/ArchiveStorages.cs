/*
 * Describes one archive storage for the configuration REST API: identity, a description, creation
 * and modification stamps, a disk path, retention and size limits, optional frame-rate reduction,
 * a nested ArchiveSchedules object and a Relations5 object. Newtonsoft.Json binds each property by
 * its JsonProperty name, leaves null references out of the output, rejects explicit nulls on input
 * and puts unknown keys in AdditionalProperties.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591


namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ArchiveStorages { 
        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("description", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
    
        /// <summary>
        /// Both stamps stay raw strings; no date parsing happens here.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("createdDate", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CreatedDate { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("lastModified", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastModified { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("diskPath", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DiskPath { get; set; }
    
        /// <summary>
        /// RetainMinutes and MaxSize are ints, so they are always written, as 0 when never set. A
        /// value beyond the int range fails on read. This class does not state the unit of MaxSize.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("retainMinutes", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int RetainMinutes { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("maxSize", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int MaxSize { get; set; }
    
        /// <summary>
        /// FramerateReductionEnabled and TargetFramerate are separate values, and nothing here ties
        /// the rate to the flag. Both are always written, even when the flag is false.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("framerateReductionEnabled", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool FramerateReductionEnabled { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("targetFramerate", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double TargetFramerate { get; set; }
    
        /// <summary>
        /// The property and its type share the name ArchiveSchedules, and C# tells them apart by
        /// context. The nested object is omitted from output while null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("archiveSchedules", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ArchiveSchedules ArchiveSchedules { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("relations", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relations5 Relations { get; set; }
    
        /// <summary>
        /// The field starts empty rather than null, so unmatched keys can be added to it on read.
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
