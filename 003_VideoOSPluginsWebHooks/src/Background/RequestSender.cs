/*
 * Sends requests through one lazily created HttpClient shared by all instances. Its handler makes
 * up to three attempts, with a 30-second pause after each unsuccessful one.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace VideoOS.Plugins.WebHooks.Background
{
    internal sealed class RequestSender : IRequestSender
    {
        private static HttpClient _httpClient;
        private static HttpClient Client => _httpClient ?? (_httpClient = new HttpClient(new RetryWebHookRequestHandler(new HttpClientHandler(), 3, 30)));

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
        {
            return Client.SendAsync(request);
        }
    }
}
