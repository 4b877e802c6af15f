/*
 * Defines the calls of the configuration REST client and the JSON models that travel with them. A
 * response body is read by ReadObjectResponseAsync, using default Newtonsoft settings, into one of
 * these models. A body that does not parse as the model becomes an ApiException holding the status
 * code, the raw text and the headers. All models derive from JsonObject, so JSON members a class
 * does not declare are kept in AdditionalProperties rather than dropped, and are written out again
 * when the object is sent back.
 */
#pragma warning disable 108, 114, 472, 628, 1066, 1572, 1573, 1591
// The generated types of the configuration REST client that the fragment names and does not hold
// (interface, exceptions, error bodies, responses and models), written from their callers.
namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    public interface IConfigRestApiClient
    {
        /// <summary>
        /// Both ids are needed, idParent before id; the result's Data is a plain JObject, so
        /// callers read the item's fields from it by name.
        /// </summary>
        global::System.Threading.Tasks.Task<GetOnemipItemsInAmipKindsResponse> GetOnemipItemsInAmipKindsAsync(global::System.Guid idParent, global::System.Guid id, global::System.Threading.CancellationToken cancellationToken = default);
        global::System.Threading.Tasks.Task<DeletemipKindsByIdmipItemsResponse> DeletemipKindsByIdmipItemsAsync(global::System.Guid idParent, global::System.Guid id, global::System.Threading.CancellationToken cancellationToken = default);
        global::System.Threading.Tasks.Task<GetmonitorsByIdResponse> GetmonitorsByIdAsync(global::System.Guid id, string tasks = null, global::System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// The signature allows a null body; when a Monitors is sent, its null string members are
        /// left out of the JSON because of NullValueHandling.Ignore.
        /// </summary>
        global::System.Threading.Tasks.Task<PutmonitorsByIdResponse> PutmonitorsByIdAsync(global::System.Guid id, Monitors body = null, global::System.Threading.CancellationToken cancellationToken = default);
    }

    public class ApiException : global::System.Exception
    {
        public int StatusCode { get; private set; }

        public string Response { get; private set; }

        public global::System.Collections.Generic.IReadOnlyDictionary<string, global::System.Collections.Generic.IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// The base message carries status and body: status 404 with body "x" gives the message
        /// followed by "\n\nStatus: 404\nResponse: \nx", so logging the message alone shows what
        /// the server said.
        /// </summary>
        public ApiException(string message, int statusCode, string response, global::System.Collections.Generic.IReadOnlyDictionary<string, global::System.Collections.Generic.IEnumerable<string>> headers, global::System.Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response, innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }
    }

    /// <summary>
    /// Adds the parsed body of an error response as Result, so a catch for, say,
    /// ApiException&lt;Error404&gt; can read its Error text along with StatusCode.
    /// </summary>
    public class ApiException<TResult> : ApiException
    {
        public TResult Result { get; private set; }

        public ApiException(string message, int statusCode, string response, global::System.Collections.Generic.IReadOnlyDictionary<string, global::System.Collections.Generic.IEnumerable<string>> headers, TResult result, global::System.Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }

    /// <summary>A JSON object that keeps the members it does not declare.</summary>
    public abstract class JsonObject
    {
        /// <summary>
        /// JsonExtensionData makes Newtonsoft put every JSON member without a matching property
        /// into this dictionary on read, and emit its entries next to the declared members on
        /// write; it starts empty, so it is null only if set to null.
        /// </summary>
        [global::Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get; set; } = new global::System.Collections.Generic.Dictionary<string, object>();
    }

    /// <summary>The error body the server sends with a 4xx status.</summary>
    public abstract class ErrorBody : JsonObject
    {
        /// <summary>
        /// Left out of written JSON when null; on read, a missing "error" leaves it null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("error", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Error { get; set; }
    }

    /// <summary>
    /// The four error types differ only in their type; each carries the same single error member.
    /// </summary>
    public class Error400 : ErrorBody { }
    public class Error401 : ErrorBody { }
    public class Error403 : ErrorBody { }
    public class Error404 : ErrorBody { }

    /// <summary>A plug-in item as the server returns it (its fields stay in AdditionalProperties).</summary>
    public class GetOnemipItemsInAmipKindsResponse : JsonObject
    {
        /// <summary>
        /// "data" stays an untyped JObject, so any field the server puts in it is reached by name
        /// rather than through a declared property.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("data", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::Newtonsoft.Json.Linq.JObject Data { get; set; }
    }

    public class DeletemipKindsByIdmipItemsResponse : JsonObject
    {
        /// <summary>
        /// State holds the server's text as received; no set of allowed values is checked here.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("state", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string State { get; set; }
    }

    public class GetmonitorsByIdResponse : JsonObject
    {
        [global::Newtonsoft.Json.JsonProperty("data", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Monitors Data { get; set; }
    }

    public class PutmonitorsByIdResponse : JsonObject
    {
        [global::Newtonsoft.Json.JsonProperty("data", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Monitors Data { get; set; }
    }

    public class Monitors : JsonObject
    {
        /// <summary>
        /// DisallowNull makes an explicit "id": null fail deserialization with a
        /// JsonSerializationException, which ReadObjectResponseAsync turns into ApiException; an
        /// absent id is accepted and leaves the Guid at its default value.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Guid Id { get; set; }

        /// <summary>
        /// The same rule holds for the strings: a null on read fails, an absent member stays null,
        /// and a null value is left out of the JSON that PutmonitorsByIdAsync sends.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }

        [global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        [global::Newtonsoft.Json.JsonProperty("description", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
    }

    /// <summary>A reference to another configuration object.</summary>
    public abstract class PathReference : JsonObject
    {
        [global::Newtonsoft.Json.JsonProperty("type", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Type { get; set; }

        [global::Newtonsoft.Json.JsonProperty("id", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Guid Id { get; set; }
    }

    /// <summary>
    /// The Path_ classes share one shape and differ only by type.
    /// </summary>
    public class Path_cameras : PathReference { }
    public class Path_timeProfiles : PathReference { }
    public class Path_userDefinedEvents : PathReference { }

    /// <summary>An object's links to itself and its parent.</summary>
    public abstract class RelationsBase : JsonObject
    {
        /// <summary>
        /// self and parent are untyped JObjects whose members are read by name.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("self", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::Newtonsoft.Json.Linq.JObject Self { get; set; }

        [global::Newtonsoft.Json.JsonProperty("parent", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::Newtonsoft.Json.Linq.JObject Parent { get; set; }
    }

    /// <summary>
    /// Relations through Relations9 have identical members; code that treats them alike can take
    /// RelationsBase.
    /// </summary>
    public class Relations : RelationsBase { }
    public class Relations2 : RelationsBase { }
    public class Relations3 : RelationsBase { }
    public class Relations4 : RelationsBase { }
    public class Relations5 : RelationsBase { }
    public class Relations6 : RelationsBase { }
    public class Relations7 : RelationsBase { }
    public class Relations8 : RelationsBase { }
    public class Relations9 : RelationsBase { }

    // Enums of the models whose members the fragment does not list: the empty id or the choices the models' own fields imply.
    public enum AlarmDefinitionsEventType { [global::System.Runtime.Serialization.EnumMember(Value = "00000000-0000-0000-0000-000000000000")] _00000000000000000000000000000000 = 0 }
    public enum AlarmDefinitionsCategory { [global::System.Runtime.Serialization.EnumMember(Value = "00000000-0000-0000-0000-000000000000")] _00000000000000000000000000000000 = 0 }
    public enum AlarmDefinitionsRelatedMap { [global::System.Runtime.Serialization.EnumMember(Value = "00000000-0000-0000-0000-000000000000")] _00000000000000000000000000000000 = 0 }
    /// <summary>
    /// When one of these enums reaches ConvertToString, a member with no EnumMember attribute is
    /// written by its name, so TimeProfile becomes "TimeProfile"; a member that has the attribute
    /// is written as that attribute's Value.
    /// </summary>
    public enum AlarmDefinitionsEnableRule { Always = 0, TimeProfile = 1, EventTriggered = 2 }
    public enum AlarmDefinitionsMapType { None = 0, Map = 1 }
    /// <summary>
    /// The client's default JsonSerializerSettings hold no enum converter, so in a JSON body with
    /// no converter of its own, Weekly goes out as the number 2; renumbering the members changes
    /// what is sent.
    /// </summary>
    public enum ArchiveSchedulesFrequencyType { OneTime = 0, Daily = 1, Weekly = 2, Monthly = 3, MonthlyRelative = 4 }
    public enum ArchiveSchedulesFrequencySubDayType { Once = 0, Minutes = 1, Hours = 2 }
    public enum ArchiveStorageInformationAnyTablesWithData { No = 0, Yes = 1 }
    public enum BasicUsersStatus { Active = 0, Locked = 1 }
}
