/*
 * Checks whether an identity provider supports OAuth by fetching its OpenID Connect discovery
 * document through IHttpGet. The address is rebuilt with the configured scheme and the well-known
 * path. A document containing a token_endpoint key counts as support. HTTP failures and timeouts
 * are logged and returned as an unsupported result carrying the error, not thrown.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace VideoOS.IdentityServer.Common.Utilities
{
    public enum IdpDiscoveryType
    {
        Http,
        Https
    }

    /// <summary>Fetches an address.</summary>
    public interface IHttpGet
    {
        Task<HttpResponseMessage> GetAsync(Uri address, TimeSpan timeout);
    }

    public class HttpGet : IHttpGet
    {
        /// <summary>
        /// A new HttpClient is made for each call with the given timeout. GetAsync buffers the
        /// content, so the response stays readable after the client is disposed, and the caller
        /// disposes the response.
        /// </summary>
        public async Task<HttpResponseMessage> GetAsync(Uri address, TimeSpan timeout)
        {
            using (var client = new HttpClient { Timeout = timeout })
                return await client.GetAsync(address).ConfigureAwait(false);
        }
    }

    public class IdpValidationResult
    {
        public bool IsOAuthSupported { get; set; }

        public Exception Error { get; set; }
    }

    /// <summary>Tells whether an identity provider answers OpenID Connect discovery, that is whether the server signs in with OAuth tokens.</summary>
    public class IdpServerValidation
    {
        private readonly IHttpGet _httpGet;
        private readonly TimeSpan _timeout;
        private readonly IdpDiscoveryType _discoveryType;
        private readonly Action<string> _log;

        public IdpServerValidation(IHttpGet httpGet, int timeoutSeconds, IdpDiscoveryType discoveryType, Action<string> log)
        {
            _httpGet = httpGet ?? throw new ArgumentNullException(nameof(httpGet));
            // The value must be positive when the default HttpGet is used, because HttpClient
            // rejects a zero or negative timeout.
            _timeout = TimeSpan.FromSeconds(timeoutSeconds);
            _discoveryType = discoveryType;
            _log = log;
        }

        public async Task<IdpValidationResult> ValidateIdpServerAsync(Uri identityProvider)
        {
            var builder = new UriBuilder(identityProvider)
            {
                Scheme = _discoveryType == IdpDiscoveryType.Https ? Uri.UriSchemeHttps : Uri.UriSchemeHttp,
                Port = identityProvider.IsDefaultPort ? -1 : identityProvider.Port
            };
            builder.Path = builder.Path.TrimEnd('/') + "/.well-known/openid-configuration";
            try
            {
                using (var response = await _httpGet.GetAsync(builder.Uri, _timeout).ConfigureAwait(false))
                {
                    // A failing status gives an empty body, which yields IsOAuthSupported false
                    // with no Error set.
                    var body = response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : string.Empty;
                    _log?.Invoke($"Identity provider discovery at {builder.Uri}: {(int)response.StatusCode}");
                    return new IdpValidationResult { IsOAuthSupported = body.Contains("\"token_endpoint\"") };
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                // A timeout surfaces as TaskCanceledException. Exceptions of any other kind are
                // not caught and reach the caller.
                _log?.Invoke($"Identity provider discovery at {builder.Uri} failed: {ex.Message}");
                return new IdpValidationResult { IsOAuthSupported = false, Error = ex };
            }
        }
    }
}
