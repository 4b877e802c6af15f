/*
 * Builds a config REST client on a new HttpClient, with the bearer token callback passed through
 * and BaseUrl set to managementServer/Rest at the root of baseUri; the leading slash drops any
 * path that baseUri carries.
 */
namespace VideoOS.EventServer.Common.ConfigRestApi.Client {
    using System = global::System;

    public class ConfigRestApiClientFactory {
        public static IConfigRestApiClient CreateInstance(System.Uri baseUri, System.Func<string> bearerTokenProvider) {
            return new ConfigRestApiClient(new System.Net.Http.HttpClient())
            {
                BaseUrl = new System.Uri(baseUri, "/managementServer/Rest").ToString(),
                BearerTokenProvider = bearerTokenProvider
            };
        }
    }
}
