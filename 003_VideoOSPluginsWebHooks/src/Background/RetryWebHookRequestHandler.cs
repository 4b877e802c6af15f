/*
 * Retries outgoing HTTP sends inside the HttpClient handler pipeline. Each attempt forwards the
 * request to the inner handler. A success status returns at once and 400 stops retrying. Any other
 * status, or an exception before the last attempt, leads to another attempt after the optional
 * delay.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace VideoOS.Plugins.WebHooks.Background
{
    internal sealed class RetryWebHookRequestHandler : DelegatingHandler
    {
        private readonly int _maxRetryCount;
        private readonly int _timeoutInSeconds;

        public RetryWebHookRequestHandler(HttpMessageHandler innerHandler, int maxRetryCount = 3, int timeoutInSeconds = 0) : base(innerHandler)
        {
            _maxRetryCount = maxRetryCount;
            _timeoutInSeconds = timeoutInSeconds;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = null;
            
            // _maxRetryCount counts total attempts, not extra ones: with 3 there are at most three
            // sends. With 0 the loop never runs and null is returned.
            for (var i = 0; i < _maxRetryCount; i++)
            {
                // The filter on the catch below swallows exceptions from every attempt but the
                // last; the final attempt's exception propagates to the caller.
                try
                {
                    response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                    {
                        return response;
                    }

                    // A 400 is not resent; breaking skips the delay and returns that response.
                    if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        break;
                    }
                }
                catch when (i != _maxRetryCount - 1)
                {
                    // ignored
                }

                // The delay follows every attempt that neither returned nor broke out, including
                // the last. A cancelled token ends the wait with an exception.
                if (_timeoutInSeconds > 0)
                {
                    await Task.Delay(TimeSpan.FromSeconds(_timeoutInSeconds), cancellationToken);
                }
            }

            // The last response received, which has a non-success status, or null if no attempt
            // produced one.
            return response;
        }
    }
}
