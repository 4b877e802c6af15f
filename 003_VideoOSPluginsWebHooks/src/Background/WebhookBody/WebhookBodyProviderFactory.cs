/*
 * Picks the body implementation for an API version and returns that implementation's serialized
 * body.
 */
using VideoOS.Plugins.WebHooks.Background.WebhookBody.v1;
using VideoOS.Plugins.WebHooks.Common;

namespace VideoOS.Plugins.WebHooks.Background.WebhookBody
{
    internal class WebhookBodyProviderFactory : IWebhookBodyProviderFactory
    {
        public string GetWebhookBodyProvider(string apiVersion, VideoOS.Platform.Data.BaseEvent baseEvent)
        {
            IWebhookBodyProvider versionInstance;
            // The match is exact and case-sensitive: "V1.0", or a missing ApiVersion property read
            // as empty, falls to the default and throws.
            switch (apiVersion)
            {
                case Constants.ApiVersionV1:
                    versionInstance = new WebhookBodyProvider();
                    break;

                default:
                    throw new UnsupportedApiVersionException($"There is no implementation for API version '{apiVersion}'");
            }
            return  versionInstance.GetBody(baseEvent);
        }
    }
}
