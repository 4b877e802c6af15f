// The parts of the generated configuration REST client that the fragment calls and does not hold:
// the base class with the bearer token, the client's constructor and its JSON helpers.
namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    /// <summary>Base of the generated clients: the server's base address and the bearer token put on every request.</summary>
    public abstract class ClientWithBearerToken
    {
        public string BaseUrl { get; set; }

        /// <summary>Asked for the token each time a request is made; null or empty sends no Authorization header.</summary>
        public global::System.Func<string> BearerTokenProvider { get; set; }

        protected global::System.Threading.Tasks.Task<global::System.Net.Http.HttpRequestMessage> CreateHttpRequestMessageAsync(global::System.Threading.CancellationToken cancellationToken)
        {
            var request = new global::System.Net.Http.HttpRequestMessage();
            var token = BearerTokenProvider?.Invoke();
            if (!string.IsNullOrEmpty(token))
                request.Headers.Authorization = new global::System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            return global::System.Threading.Tasks.Task.FromResult(request);
        }
    }

    public partial class ConfigRestApiClient
    {
        private readonly global::System.Net.Http.HttpClient _httpClient;
        private readonly global::System.Lazy<global::Newtonsoft.Json.JsonSerializerSettings> _settings =
            new global::System.Lazy<global::Newtonsoft.Json.JsonSerializerSettings>(() => new global::Newtonsoft.Json.JsonSerializerSettings());

        public ConfigRestApiClient(global::System.Net.Http.HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        protected struct ObjectResponseResult<T>
        {
            public ObjectResponseResult(T responseObject, string responseText)
            {
                Object = responseObject;
                Text = responseText;
            }

            public T Object { get; }

            public string Text { get; }
        }

        /// <summary>Reads the body as JSON; a body that is not the expected JSON raises ApiException with the text.</summary>
        protected virtual async global::System.Threading.Tasks.Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(global::System.Net.Http.HttpResponseMessage response, global::System.Collections.Generic.IReadOnlyDictionary<string, global::System.Collections.Generic.IEnumerable<string>> headers)
        {
            if (response?.Content == null)
                return new ObjectResponseResult<T>(default(T), string.Empty);
            var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            try
            {
                return new ObjectResponseResult<T>(global::Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText, _settings.Value), responseText);
            }
            catch (global::Newtonsoft.Json.JsonException exception)
            {
                throw new ApiException("Could not deserialize the response body string as " + typeof(T).FullName + ".", (int)response.StatusCode, responseText, headers, exception);
            }
        }

        private string ConvertToString(object value, global::System.Globalization.CultureInfo cultureInfo)
        {
            if (value is global::System.Enum)
            {
                var name = global::System.Enum.GetName(value.GetType(), value);
                var field = name == null ? null : global::System.Reflection.IntrospectionExtensions.GetTypeInfo(value.GetType()).GetDeclaredField(name);
                var attribute = field == null ? null : (global::System.Runtime.Serialization.EnumMemberAttribute)global::System.Reflection.CustomAttributeExtensions.GetCustomAttribute(field, typeof(global::System.Runtime.Serialization.EnumMemberAttribute));
                return attribute?.Value ?? name;
            }
            if (value is bool)
                return global::System.Convert.ToString((bool)value, cultureInfo).ToLowerInvariant();
            return global::System.Convert.ToString(value, cultureInfo);
        }
    }
}
