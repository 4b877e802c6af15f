/*
 * Top-level shape of the v1 JSON payload: the triggering event plus a reduced description of the
 * current site.
 */
using VideoOS.Platform.Data;

namespace VideoOS.Plugins.WebHooks.Background.WebhookBody.v1
{
    internal sealed class Body
    {
        public BaseEvent Event { get; set; }
        public TriggerEventSourceSystemInformation Site { get; set; }
    }
}
