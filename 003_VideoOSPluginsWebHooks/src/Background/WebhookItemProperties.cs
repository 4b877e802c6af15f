/*
 * Reads a webhook item's ApiVersion, Token and Address properties and its name once, at
 * construction. A missing property is logged as info and read as an empty string. Later steps then
 * fail on their own terms, such as an unsupported version or an address that cannot become an HTTP
 * URL.
 */
using VideoOS.Platform;

namespace VideoOS.Plugins.WebHooks.Background
{
    internal sealed class WebhookItemProperties
    {
        private readonly ILog _logger;

        public string ApiVersion { get; }
        
        public string Token { get; }

        public string Address { get; }
        
        public string Name { get; }
        
        /// <summary>
        /// item must not be null, because item.Properties is read before anything else.
        /// </summary>
        public WebhookItemProperties(Item item, ILog logger)
        {
            _logger = logger;

            ApiVersion = GetActionPropertyValue(item, Common.Constants.WebhookItemApiVersion);
            Token = GetActionPropertyValue(item, Common.Constants.WebhookItemToken);
            Address = GetActionPropertyValue(item, Common.Constants.WebhookItemAddress);
            Name = item.Name;
        }

        /// <summary>
        /// Logs once per missing property, so an item that lacks all three writes three info lines.
        /// </summary>
        private string GetActionPropertyValue(Item item, string propertyName)
        {
            if (!item.Properties.ContainsKey(propertyName))
            {
                _logger.LogInfo("WebhooksPlugin:GetActionPropertyValue", $"ActionItem {item?.Name} ({item?.FQID}) does not contain the needed property: {propertyName}");
                return string.Empty;
            }

            return item.Properties.ContainsKey(propertyName) ? item.Properties[propertyName] : string.Empty;
        }
    }
}
