/*
 * Turns a source event into the webhook body text.
 */
using VideoOS.Platform.Data;

namespace VideoOS.Plugins.WebHooks.Background.WebhookBody
{
    interface IWebhookBodyProvider
    {
        string GetBody(BaseEvent sourceEvent);
    }
}
