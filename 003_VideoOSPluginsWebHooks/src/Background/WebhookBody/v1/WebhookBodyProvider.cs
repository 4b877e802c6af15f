using System.Linq;
using Newtonsoft.Json;
using VideoOS.Platform;
using VideoOS.Platform.Data;

namespace VideoOS.Plugins.WebHooks.Background.WebhookBody.v1
{
    internal sealed class WebhookBodyProvider : IWebhookBodyProvider
    {
        /// <summary>
        /// Gets a body of a Webhook request of the version 1.0.
        /// In case a structure of the returning object is changed or any its nested new versions of classes are missing,
        /// introduce a new version class folder and extend the factory producing this class.
        /// </summary>
        public string GetBody(BaseEvent sourceEvent)
        {
            var body = new Body
            {
                Event = sourceEvent,
                Site = GetTriggerVmsInformation()
            };
            // Serialized with default settings, so property names appear as declared, for example
            // "Event" and "Site".
            return JsonConvert.SerializeObject(body);
        }


        /// <summary>
        /// Returns reduced information about the current site for the version 1.0 in contrast to the frequently updated Site class from DRARIVEL.
        /// </summary>
        private static TriggerEventSourceSystemInformation GetTriggerVmsInformation()
        {
            // Read at send time from the current site, so the values describe the server that
            // executes the action.
            var triggerEventSourceSystemInformation = new TriggerEventSourceSystemInformation
            {
                ServerHostname = EnvironmentManager.Instance.CurrentSite.ServerId.ServerHostname,
                AbsoluteUri = EnvironmentManager.Instance.CurrentSite.ServerId.Uri.AbsoluteUri,
                ServerType = EnvironmentManager.Instance.CurrentSite.ServerId.ServerType,
            };
            return triggerEventSourceSystemInformation;

        }
    }
}
