/*
 * Produces the body text for an event according to the API version.
 */
using VideoOS.Platform.Data;

namespace VideoOS.Plugins.WebHooks.Background.WebhookBody
{
    public interface IWebhookBodyProviderFactory
    {
        string GetWebhookBodyProvider(string apiVersion, BaseEvent baseEvent);
    }
}
