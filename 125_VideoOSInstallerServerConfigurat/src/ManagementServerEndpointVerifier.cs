using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    public sealed class ManagementServerEndpointVerifier : IDisposable
    {
        /// <summary>
        /// Pause between attempts; it also caps the overrun past the timeout at about one second.
        /// </summary>
        private static readonly TimeSpan _retryDelaySec = TimeSpan.FromSeconds(1);

        private readonly Uri _address;
        private readonly HttpClient _httpClient;

        public ManagementServerEndpointVerifier(Uri address)
        {
            _address = address;
            // One HttpClient is reused for all attempts and released in Dispose.
            _httpClient = new HttpClient();
        }

        private Uri GetAddressResolverUri()
        {
            // Only the path is replaced; scheme, host and port come from the given address.
            var urisUriBuilder = new UriBuilder(_address)
            {
                Path = "/managementserver/.Well-known/uris"
            };

            return urisUriBuilder.Uri;
        }

        /// <summary>
        /// Asks the address resolver every second until it successfully responds or
        /// until a number of seconds passes.
        /// Note: It tries for up to one second longer than the given timeout.
        /// </summary>
        /// <param name="timeout">Approximate timeout.</param>
        /// <returns>Wait result</returns>
        public async Task<bool> WaitForServiceAvailabilityAsync(TimeSpan timeout)
        {
            // Ask the address resolver every second until it successfully responds or
            // until a number of seconds passes.
            // Note: It tries for up to one second longer than the given timeout.

            using (var cts = new CancellationTokenSource())
            {
                // The same token ends both the pending request and the delay, so the total wait is
                // bounded.
                cts.CancelAfter(timeout);
                var address = GetAddressResolverUri();

                while (true)
                {
                    try
                    {
                        // A successful status and JSON that parses count as available; the parsed
                        // content is not checked.
                        var svcData = await GetManagementServerUris(address, cts.Token).ConfigureAwait(false);

                        // Reached only when the request and parse both succeeded.
                        return true;
                    }
                    catch( Exception )
                    {
                        // The management server may not be running yet.
                    }

                    try
                    {
                        // Cancellation is noticed here; a request cancelled by the token lands in
                        // the first catch and then fails on this delay.
                        await Task.Delay(
                            _retryDelaySec,
                            cts.Token).ConfigureAwait(false);
                    }
                    catch( OperationCanceledException )
                    {
                        return false;
                    }
                }
            }
        }

        private async Task<ManagementServerUrisData> GetManagementServerUris(Uri addressResolverUri, CancellationToken cancellationToken)
        {
            var rawUris = await GetRawUris(addressResolverUri, cancellationToken).ConfigureAwait(false);

            return JsonConvert.DeserializeObject<ManagementServerUrisData>(rawUris);
        }

        private async Task<string> GetRawUris(Uri urisRequestAddress, CancellationToken cancellationToken)
        {
            using( var urisResponse = await _httpClient.GetAsync(urisRequestAddress, cancellationToken).ConfigureAwait(false) )
            {
                // Non-success status codes throw, so the caller treats them like a server that is
                // not up yet.
                urisResponse.EnsureSuccessStatusCode();
                return await urisResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        public void Dispose()
        {
            _httpClient.Dispose();
            GC.SuppressFinalize(this);
        }
    }

    public class ManagementServerUrisData
    {
        public string ProductVersion { get; set; }
        public string UnsecureManagementServer { get; set; }
        public string SecureManagementServer { get; set; }
        public string IdentityProvider { get; set; }
        public string[] ApiGateways { get; set; }
    }
}
