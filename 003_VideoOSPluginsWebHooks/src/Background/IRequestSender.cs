/*
 * Sends an HTTP request and returns the response asynchronously.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace VideoOS.Plugins.WebHooks.Background
{
    interface IRequestSender
    {
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);        
    }
}
