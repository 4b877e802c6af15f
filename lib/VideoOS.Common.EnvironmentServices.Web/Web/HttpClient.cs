/*
 * Wraps HttpClient and HttpResponseMessage behind small interfaces so code can be given another
 * client; only GET is exposed. The factory wraps a new HttpClient, its GetAsync wraps each
 * response, and each wrapper disposes what it wraps.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace VideoOS.Common.EnvironmentServices.Web
{
    /// <summary>An HTTP response behind an interface, so callers can be handed another one.</summary>
    public interface IHttpResponseMessage : IDisposable
    {
        HttpStatusCode StatusCode { get; }
        string ReasonPhrase { get; }
        HttpContent Content { get; }
        void EnsureSuccessStatusCode();
    }

    public interface IHttpClient : IDisposable
    {
        Task<IHttpResponseMessage> GetAsync(Uri uri, CancellationToken cancellationToken);
    }

    public interface IHttpClientFactory
    {
        IHttpClient Create();
    }

    public class HttpClientFactory : IHttpClientFactory
    {
        /// <summary>
        /// Every Create makes a new HttpClient, which is released only when the returned wrapper is
        /// disposed.
        /// </summary>
        public IHttpClient Create() => new HttpClientWrapper(new HttpClient());
    }

    public class HttpClientWrapper : IHttpClient
    {
        private readonly HttpClient _client;

        public HttpClientWrapper(HttpClient client) => _client = client;

        public async Task<IHttpResponseMessage> GetAsync(Uri uri, CancellationToken cancellationToken) =>
            new HttpResponseMessageWrapper(await _client.GetAsync(uri, cancellationToken).ConfigureAwait(false));

        public void Dispose() => _client.Dispose();
    }

    public class HttpResponseMessageWrapper : IHttpResponseMessage
    {
        private readonly HttpResponseMessage _response;

        public HttpResponseMessageWrapper(HttpResponseMessage response) => _response = response;

        public HttpStatusCode StatusCode => _response.StatusCode;
        public string ReasonPhrase => _response.ReasonPhrase;
        public HttpContent Content => _response.Content;
        public void EnsureSuccessStatusCode() => _response.EnsureSuccessStatusCode();
        public void Dispose() => _response.Dispose();
    }
}
