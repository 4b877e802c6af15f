/*
 * Turns a webhook's stored address, signature and API version into a POST request. An address that
 * does not resolve to HTTP or HTTPS makes it throw UnsupportedProtocolException, which the action
 * manager catches and logs.
 */
using System;
using System.Net.Http;

namespace VideoOS.Plugins.WebHooks.Background
{
    internal sealed class RequestCreator : IRequestCreator
    {
        public HttpRequestMessage CreateRequest(StringContent body, string signature, WebhookItemProperties properties)
        {
            var url = properties.Address;
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri) || Uri.TryCreate($"{Uri.UriSchemeHttps}{Uri.SchemeDelimiter}{url}", UriKind.Absolute, out uri))
            {
                if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                {
                    return new HttpRequestMessage(HttpMethod.Post, uri)
                    {
                        Content = body,
                        Headers =
                        {
                            {Common.Constants.HeaderHMACSignature, signature},
                            {Common.Constants.HeaderAPIVersion, properties.ApiVersion}
                        }
                    };
                }
            }
            
            throw new UnsupportedProtocolException(url);
        }
    }

    internal sealed class UnsupportedProtocolException : Exception
    {
        private readonly string _url;

        public UnsupportedProtocolException(string url)
        {
            _url = url;
        }

        /// <summary>
        /// The message embeds the rejected address exactly as it was stored.
        /// </summary>
        public override string Message { get { return $"Only Https or Http are supported. Provided url is {_url}"; } }
    }
}
