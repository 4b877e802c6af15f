/*
 * Sends authenticated GET requests to a web API and turns the JSON reply into a typed object.
 * ExecuteGetRequestAsync asks BuildHttpRequestMessageAsync for a request, which fetches a
 * server-to-server access token from S2STokenService and attaches it as a bearer token on the URI
 * formed from host and path. SendRequestAsync then sends the request through one static HttpClient
 * shared by all calls and maps any non-200 status to an exception. Only after that does
 * DeserializeResponse parse the body with Json.NET. S2STokenService.InitializeTokenCache must have
 * run beforehand, or the token lookup throws.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Common.Service.Builders.HttpRequestMessages;
using VideoOS.IM.Common.Service.ExternalAgents;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.Service.OidcTokens;
using VideoOS.Utilities.Validation;
using Newtonsoft.Json;

namespace VideoOS.IM.Server.Service.ExternalAgents
{
    public sealed class WebApiClient : IWebApiClient
    {
        /// <summary>
        /// One HttpClient serves every request in the process; it carries no base address or
        /// default headers, so each request sets its full URI and its own token.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Lazy's default mode is thread-safe, so concurrent first reads of Instance still create
        /// exactly one client.
        /// </summary>
        private static readonly Lazy<IWebApiClient> LazyInstance = new Lazy<IWebApiClient>(() => new WebApiClient());

        /// <summary>
        /// Private so the only instance is the one handed out by Instance.
        /// </summary>
        private WebApiClient() { }

        public static IWebApiClient Instance => LazyInstance.Value;

        #region IWebApiClient
        public async Task<TResponse> ExecuteGetRequestAsync<TResponse>([NotNull] Uri apiHostName,
                                                                       [NotNull] string path,
                                                                       CancellationToken cancellationToken = default(CancellationToken))
            where TResponse : class
        {
            apiHostName.NullCheck();
            path.NullCheck();

            // A token is requested for every call rather than stored here; any reuse happens
            // inside the token cache.
            var httpRequestMessage = await BuildHttpRequestMessageAsync(
                    apiHostName,
                    path,
                    HttpMethod.Get)
                .ConfigureAwait(false);

            return await SendRequestAsync<TResponse>(httpRequestMessage, cancellationToken).ConfigureAwait(false);
        }

        public Task<TResponse> ExecutePostRequestAsync<TRequestBody, TResponse>([NotNull] Uri apiHostName,
                                                                                [NotNull] string path,
                                                                                [CanBeNull] TRequestBody requestBody = null,
                                                                                CancellationToken cancellationToken = default(CancellationToken))
            where TRequestBody : class
            where TResponse : class
        {
            throw new NotSupportedException();
        }

        public Task<TResponse> ExecutePutRequestAsync<TRequestBody, TResponse>([NotNull] Uri apiHostName,
                                                                               [NotNull] string path,
                                                                               [CanBeNull] TRequestBody requestBody = null,
                                                                               CancellationToken cancellationToken = default(CancellationToken))
            where TRequestBody : class
            where TResponse : class
        {
            throw new NotSupportedException();
        }

        public Task<TResponse> ExecuteDeleteRequestAsync<TResponse>([NotNull] Uri apiHostName,
                                                                    [NotNull] string path,
                                                                    CancellationToken cancellationToken = default(CancellationToken))
            where TResponse : class
        {
            throw new NotSupportedException();
        }
        #endregion IWebApiClient

        #region Private methods
        private static async Task<HttpRequestMessage> BuildHttpRequestMessageAsync([NotNull] Uri apiHostName,
                                                                                   [NotNull] string path,
                                                                                   [NotNull] HttpMethod httpMethod,
                                                                                   [CanBeNull] object requestBody = null)
        {
            apiHostName.NullCheck();
            path.NullCheck();
            httpMethod.NullCheck();

            var accessToken = await GetIncidentManagerS2SAccessTokenAsync().ConfigureAwait(false);

            var httpRequestMessageBuilder = new HttpRequestMessageBuilder().WithHttpUri(new Uri(apiHostName, path))
                .WithHttpMethod(httpMethod)
                .WithBearerToken(accessToken);

            // A body is attached only when one is given, so GET requests go out without content.
            if (requestBody == null)
            {
                return httpRequestMessageBuilder.Build();
            }

            httpRequestMessageBuilder.WithHttpContent(requestBody);
            return httpRequestMessageBuilder.Build();
        }

        private static async Task<TResponse> SendRequestAsync<TResponse>([NotNull] HttpRequestMessage httpRequestMessage,
                                                                         CancellationToken cancellationToken = default(CancellationToken))
            where TResponse : class
        {
            httpRequestMessage.NullCheck();

            // The caller's token can cancel the send; it is not passed on to the body read further
            // down.
            var httpResponseMessage = await Client.SendAsync(httpRequestMessage, cancellationToken).ConfigureAwait(false);

            // Only exactly 200 counts as success; other 2xx codes such as 204 also end in
            // InvalidOperationException.
            if (httpResponseMessage.StatusCode != System.Net.HttpStatusCode.OK)
            {
                var statusCodeDescription = $"Server returned status code '{httpResponseMessage.StatusCode}' " +
                                            $"with reason phrase '{httpResponseMessage.ReasonPhrase}'";

                // A 403 is mapped to UnauthorizedAccessException so callers can catch it
                // separately; every other failing code, 401 included, becomes
                // InvalidOperationException with the status and reason text.
                if (httpResponseMessage.StatusCode == System.Net.HttpStatusCode.Forbidden)
                {
                    throw new UnauthorizedAccessException(statusCodeDescription);
                }

                throw new InvalidOperationException(statusCodeDescription);
            }

            // The body is read as a string only after the status check has passed.
            return DeserializeResponse<TResponse>(await httpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false));
        }

        private static TResponse DeserializeResponse<TResponse>([NotNull] string webApiContentResponse)
            where TResponse : class
        {
            webApiContentResponse.NullCheck();

            // A body holding the JSON literal null yields null, so callers can receive null rather
            // than an exception.
            return JsonConvert.DeserializeObject<TResponse>(webApiContentResponse);
        }

        private static async Task<string> GetIncidentManagerS2SAccessTokenAsync()
        {
            // Throws InvalidOperationException when the token cache has not been initialized yet.
            return await S2STokenService.Instance.GetAccessTokenAsync().ConfigureAwait(false);
        }
        #endregion
    }
}
