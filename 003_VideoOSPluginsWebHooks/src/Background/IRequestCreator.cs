/*
 * Builds an HTTP request from a body, a signature and webhook properties.
 */
using System.Net.Http;

namespace VideoOS.Plugins.WebHooks.Background
{
    interface IRequestCreator
    {
        HttpRequestMessage CreateRequest(StringContent body, string signature, WebhookItemProperties properties);
    }
}
