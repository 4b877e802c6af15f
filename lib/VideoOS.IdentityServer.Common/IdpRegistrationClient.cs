/*
 * Registers a client at the identity server and returns the secret it is given. The constructor
 * derives the registration endpoint and an HttpClient that authenticates as the process's Windows
 * account. RegisterClient builds a JSON body by hand, with each value escaped through Json, and
 * posts it synchronously. It turns refusals and failing statuses into exceptions and reads the
 * client id and secret from the answer.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using VideoOS.IdentityServer.Common.Exceptions;

namespace VideoOS.IdentityServer.Common
{
    /// <summary>The identity server's answer to a client registration: the client's new secret.</summary>
    [DataContract]
    public class RegisterClientResponse
    {
        [DataMember(Name = "client_id")]
        public string ClientId { get; set; }

        [DataMember(Name = "client_secret")]
        public string Secret { get; set; }
    }

    /// <summary>
    /// Registers (or registers again) a confidential client at the identity server's registration endpoint
    /// &lt;authority&gt;/connect/register, as the Windows account running the caller.
    /// </summary>
    public class IdpRegistrationClient : IDisposable
    {
        private readonly HttpClient _httpClient;

        public IdpRegistrationClient(Uri authorizationServerUri)
        {
            if (authorizationServerUri == null)
                throw new ArgumentNullException(nameof(authorizationServerUri));
            RegistrationEndpoint = new Uri(authorizationServerUri.ToString().TrimEnd('/') + "/connect/register");
            // UseDefaultCredentials makes the request authenticate as the Windows account running
            // the process.
            _httpClient = new HttpClient(new HttpClientHandler { UseDefaultCredentials = true });
        }

        public Uri RegistrationEndpoint { get; }

        public RegisterClientResponse RegisterClient(string clientId, string clientName, string[] scopes)
        {
            // Scopes are joined with spaces into one OAuth scope string, so managementserver and
            // recorder give "scope":"managementserver recorder". Null scopes give an empty string.
            string body = "{\"client_id\":" + Json(clientId) + ",\"client_name\":" + Json(clientName) +
                          ",\"scope\":" + Json(string.Join(" ", scopes ?? new string[0])) + "}";
            using (var content = new StringContent(body, Encoding.UTF8, "application/json"))
            using (var response = _httpClient.PostAsync(RegistrationEndpoint, content).GetAwaiter().GetResult())
            {
                // The answer is read before the status checks so that every exception message can
                // include it.
                string answer = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                // 401 and 403 mean the caller may not register. Any other failing status becomes
                // an IdpException carrying its numeric code.
                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                    throw new UnauthorizedException($"The identity server refused to register client '{clientId}': {answer}");
                if (!response.IsSuccessStatusCode)
                    throw new IdpException($"Registering client '{clientId}' failed: {(int)response.StatusCode} {answer}");
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(answer)))
                {
                    // A malformed answer throws SerializationException here; it is not wrapped.
                    var result = (RegisterClientResponse)new DataContractJsonSerializer(typeof(RegisterClientResponse)).ReadObject(stream);
                    // A success answer without a secret is treated as a failure, so a returned
                    // result always has a non-empty Secret.
                    if (string.IsNullOrEmpty(result.Secret))
                        throw new IdpException($"The identity server gave client '{clientId}' no secret.");
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns the value as a quoted, escaped JSON string literal, and a null value gives "".
        /// The serializer also escapes "/" as "\/", which is still valid JSON.
        /// </summary>
        private static string Json(string value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(string)).WriteObject(stream, value ?? string.Empty);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public void Dispose() => _httpClient.Dispose();
    }
}
