/*
 * Holds the shared keys and ids that link the configuration items, the rule action and the
 * outgoing HTTP requests.
 */
using System;
using System.Linq;

namespace VideoOS.Plugins.WebHooks.Common
{
    public static class Constants
    {
        /// <summary>
        /// Header names that carry the HMAC signature and the API version on every webhook POST.
        /// </summary>
        public const string HeaderHMACSignature = "X-Hub-Signature-256";
        public const string HeaderAPIVersion = "X-Calbevia-Api-Version";

        /// <summary>
        /// Property keys that WebhookItemProperties reads from each webhook item.
        /// </summary>
        public const string WebhookItemApiVersion = "ApiVersion";
        public const string WebhookItemToken = "Token";
        public const string WebhookItemAddress = "Address";
        public const string WebhookItemName = "Name";

        /// <summary>
        /// The same value is the only case label in WebhookBodyProviderFactory's switch.
        /// </summary>
        public const string ApiVersionV1 = "v1.0";

        public static readonly System.Guid WebhookActionId = new System.Guid("E4852D57-F44E-4514-950B-15ED63908266");
        public static readonly System.Guid WebHooksPluginPluginId = new System.Guid("1a726db5-29c5-461e-8fbe-75b11ca3f87d");
        public static readonly System.Guid WebHooksPluginKind = new System.Guid("b9a5bc9c-e9a5-4a15-8453-ffa41f2815ac");
        public static readonly System.Guid WebHooksPluginBackgroundPlugin = new System.Guid("9911b54d-2e88-4c77-9836-5d9166d14cab");
        /// <summary>
        /// LatestApiVersion is the last entry, so newer versions belong at the end; with only v1.0
        /// it returns "v1.0".
        /// </summary>
        public static readonly string[] AllApiVersions = {ApiVersionV1};
        public static string LatestApiVersion { get { return AllApiVersions.Last(); } }
    }
}
