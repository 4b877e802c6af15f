/*
 * Gets a JWT access token from the identity server's token endpoint. FormFields builds the form
 * body from the settings, scope and secret, and RequestTokenAsync posts it. A refused client
 * becomes UnauthorizedException, and any other failing status goes through
 * EnsureSuccessStatusCode. ReadToken then pulls access_token out of the JSON answer and decodes it
 * as a JWT. The Windows subclass sends no secret and proves its identity through the credentials
 * on its HTTP handler instead.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IdentityServer.Common.Exceptions;

namespace VideoOS.IdentityServer.Common.Handlers
{
    /// <summary>Asks the identity server's token endpoint for an access token.</summary>
    public interface IIdentityServerTokenHandler : IDisposable
    {
        Task<JwtSecurityToken> RequestTokenAsync(CancellationToken cancellationToken = default(CancellationToken));
    }

    /// <summary>Requests tokens with the client's id and secret (client credentials grant) for one scope.</summary>
    public class IdentityServerTokenHandler : IIdentityServerTokenHandler
    {
        /// <summary>
        /// Built over the handler passed to the constructor, which the HttpClient disposes along
        /// with itself when Dispose runs.
        /// </summary>
        private readonly HttpClient _httpClient;

        public IdentityServerTokenHandler(IdentityServerClientSettings settings, string scope, string secret)
            : this(settings, scope, secret, new HttpClientHandler())
        {
        }

        /// <summary>
        /// Lets a subclass supply its own message handler, as the Windows handler does to attach
        /// credentials.
        /// </summary>
        protected IdentityServerTokenHandler(IdentityServerClientSettings settings, string scope, string secret, HttpMessageHandler messageHandler)
        {
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));
            Scope = scope;
            Secret = secret;
            _httpClient = new HttpClient(messageHandler);
        }

        public IdentityServerClientSettings Settings { get; }

        public string Scope { get; }

        protected string Secret { get; }

        /// <summary>
        /// Example: client id "c", a null secret and scope "managementserver" give
        /// grant_type=client_credentials, client_id=c and scope=managementserver. The secret is
        /// left out only when it is null, so an empty secret is still sent. The scope is left out
        /// when it is null or empty.
        /// </summary>
        protected virtual IEnumerable<KeyValuePair<string, string>> FormFields()
        {
            yield return new KeyValuePair<string, string>("grant_type", Settings.GrantType);
            yield return new KeyValuePair<string, string>("client_id", Settings.ClientId);
            if (Secret != null)
                yield return new KeyValuePair<string, string>("client_secret", Secret);
            if (!string.IsNullOrEmpty(Scope))
                yield return new KeyValuePair<string, string>("scope", Scope);
        }

        public async Task<JwtSecurityToken> RequestTokenAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var content = new FormUrlEncodedContent(FormFields()))
            using (var response = await _httpClient.PostAsync(Settings.TokenEndpoint, content, cancellationToken).ConfigureAwait(false))
            {
                // The body is read before the status is checked, so a refusal message can quote
                // what the server said.
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // A 401, or a 400 carrying the OAuth error code invalid_client, counts as a
                // refused client. Other 400 answers, such as invalid_scope, reach
                // EnsureSuccessStatusCode and throw HttpRequestException instead.
                if (response.StatusCode == HttpStatusCode.Unauthorized ||
                    (response.StatusCode == HttpStatusCode.BadRequest && body.Contains("invalid_client")))
                    throw new UnauthorizedException($"The identity server refused client '{Settings.ClientId}': {body}");
                response.EnsureSuccessStatusCode();
                return ReadToken(body);
            }
        }

        /// <summary>The access token of a token endpoint's JSON answer.</summary>
        public static JwtSecurityToken ReadToken(string tokenResponse)
        {
            TokenResponse parsed;
            try
            {
                using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(tokenResponse)))
                    parsed = (TokenResponse)new DataContractJsonSerializer(typeof(TokenResponse)).ReadObject(stream);
                // Malformed JSON throws SerializationException. A missing access_token (null) or a
                // value that is not in JWT form throws an ArgumentException. Both are rethrown as
                // IdentityServerTokenException.
                return new JwtSecurityTokenHandler().ReadJwtToken(parsed.AccessToken);
            }
            catch (Exception ex) when (ex is SerializationException || ex is ArgumentException)
            {
                throw new IdentityServerTokenException("The token in the identity server's answer is unreadable.", ex);
            }
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }

        [DataContract]
        private class TokenResponse
        {
            /// <summary>
            /// Maps the JSON field access_token; other fields in the answer are ignored.
            /// </summary>
            [DataMember(Name = "access_token")]
            public string AccessToken { get; set; }
        }
    }

    /// <summary>Requests tokens for the given Windows credentials (the identity server's windows_credentials grant, Negotiate on the token endpoint).</summary>
    public class IdentityServerWindowsTokenHandler : IdentityServerTokenHandler
    {
        /// <summary>
        /// A null secret keeps client_secret out of the form, and the scope is fixed to the
        /// management server scope. PreAuthenticate sends the credentials on later requests without
        /// waiting for a challenge.
        /// </summary>
        public IdentityServerWindowsTokenHandler(ICredentials credentials, IdentityServerClientSettings settings)
            : base(settings, ScopeConstants.ManagementServerScope, null, new HttpClientHandler { Credentials = credentials, PreAuthenticate = true })
        {
        }
    }
}
