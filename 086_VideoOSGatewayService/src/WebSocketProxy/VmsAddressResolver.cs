/*
 * Resolves the addresses the gateway connects to, starting from the management server address in
 * configuration. The identity provider address comes from an HTTP GET of the management server's
 * well-known URIs JSON, retried every second until it is found or the token is cancelled. Event
 * server addresses come from the SOAP service registration service, called with the caller's JWT.
 * The first record of a fixed service type supplies the host and port, and the REST and WebSocket
 * addresses use that port plus one. Failures on that path surface as HttpResponseException with a
 * gateway status code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.Common.WebSockets;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace VideoOS.GatewayService.WebSocketProxy;

public class VmsAddressResolver : IVmsAddressResolver
{
    private readonly ILogger _logger;
    private readonly IConfiguration _configuration;
    private readonly IHttpClient _httpClient;
    /// <summary>
    /// Set after the first disposing call, so the HTTP client is disposed only once.
    /// </summary>
    private bool _disposed;
    private static readonly Guid EventServerServiceType = new("08AB8F23-9AEF-4298-9CAA-F39259FE7CDA");
    /// <summary>
    /// Added to the registered event server port: port 9000 gives 9001 for both the REST and the
    /// WebSocket address.
    /// </summary>
    private const int EventServerRestAndWsPortOffset = 1;

    public VmsAddressResolver(ILogger<VmsAddressResolver> logger, IConfiguration configuration, IHttpClientFactory httpClientFactory)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        // Throws ArgumentNullException both when the factory is null and when its Create returns
        // null.
        _httpClient = httpClientFactory?.Create() ?? throw new ArgumentNullException(nameof(httpClientFactory));
    }

    public async Task<Uri> ResolveIdpAddressesAsync(CancellationToken cancellationToken)
    {
        //If we can't fetch the addresses
        do
        {
            ManagementServerUrisData urisData = null;
            // The address is rebuilt from configuration on each pass; it is read outside the try,
            // so an exception here ends the method instead of being retried.
            var urisRequestAddress = GetAddressResolverUri();
            // The filter on the last catch lets cancellation from the HTTP call escape instead of
            // being logged and retried; every other failure is retried.
            try
            {
                urisData = await GetManagementServerUris(urisRequestAddress, cancellationToken);
            }
            catch (HttpRequestException)
            {
                _logger.LogWarning($"Could not get management server URIs from address: {urisRequestAddress}. Retrying...");
            }
            catch (JsonSerializationException)
            {
                _logger.LogWarning("Could not deserializing management server URI data. Retrying...");
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                _logger.LogWarning("Could not get management server URIs. Retrying...");
            }

            // A null body, a null IdentityProvider and an empty string all count as not found and
            // lead to another attempt.
            if (string.IsNullOrEmpty(urisData?.IdentityProvider))
            {
                _logger.LogWarning("The Identity Provider address could not be found. Retrying...");
            }
            else
            {
                var idpUri = new Uri(urisData.IdentityProvider);
                _logger.LogInformation($"Identity Provider address set to: {idpUri}");
                return idpUri;
            }
            // Waits one second between attempts. A cancelled token throws from this delay, which
            // is the only other way out of the loop besides success.
            await Task.Delay(1000, cancellationToken);
        } while (true);
    }

    private async Task<Uri> ResolveEventServerAddressAsync(Uri addressResolverUri, System.IdentityModel.Tokens.Jwt.JwtSecurityToken identityToken, CancellationToken cancellationToken)
    {
        using (var serviceRegistrationProxy = GetServiceRegistrationService(addressResolverUri, identityToken))
        {
            IEnumerable<ServiceInfo> registrationServices;
            // Communication failures map to 503, timeouts to 504 and any other exception to 502;
            // the general catch has to stay last.
            try
            {
                registrationServices = await serviceRegistrationProxy.GetServicesAsync();
            }
            catch (CommunicationException cex)
            {
                throw new HttpResponseException(
                    HttpStatusCode.ServiceUnavailable,
                    "Error communicating with the Management Server, error message:" + cex.Message);
            }
            catch (TimeoutException tex)
            {
                throw new HttpResponseException(
                    HttpStatusCode.GatewayTimeout,
                    "Timeout communicating with the Management Server, error message:" + tex.Message);
            }
            catch (Exception e)
            {
                throw new HttpResponseException(
                    HttpStatusCode.BadGateway,
                    $"An unknown exception was recieved. Error message:{e.Message} {Environment.NewLine} {e}");
            }

            // Takes the first record whose Type matches the fixed GUID, then the first string in
            // its Uri array. No matching record, a null array or an empty array gives null and the
            // 502 below.
            var uriString = registrationServices.FirstOrDefault(s => s.Type == EventServerServiceType)?.Uri?.FirstOrDefault();
            var uri = uriString != null ? new Uri(uriString) : null;

            if (uri != null)
            {
                return uri;
            }
            else
            {
                throw new HttpResponseException(
                    HttpStatusCode.BadGateway,
                    "Unable to obtain Event Server address. Event Server may not be installed, or the Event Server service registration may be incomplete");
            }
        }
    }

    public async Task<Uri> ResolveEventServerWebSocketAddressAsync(System.IdentityModel.Tokens.Jwt.JwtSecurityToken identityToken, CancellationToken cancellationToken)
    {
        var addressResolverUri = GetRegistrationServiceUri();
        var eventServerUri = await ResolveEventServerAddressAsync(addressResolverUri, identityToken, cancellationToken);

        var uriBuilder = new UriBuilder(
            addressResolverUri.Scheme == Uri.UriSchemeHttps ? Uri.UriSchemeWss : Uri.UriSchemeWs,
            eventServerUri.Host,
            eventServerUri.Port + EventServerRestAndWsPortOffset,
            "ws/events/v1");

        return uriBuilder.Uri;
    }

    public async Task<Uri> ResolveEventServerAddressAsync(System.IdentityModel.Tokens.Jwt.JwtSecurityToken identityToken, CancellationToken cancellationToken)
    {
        var addressResolverUri = GetRegistrationServiceUri();
        var eventServerUri = await ResolveEventServerAddressAsync(addressResolverUri, identityToken, cancellationToken);

        var uriBuilder = new UriBuilder(
            addressResolverUri.Scheme,
            eventServerUri.Host,
            eventServerUri.Port + EventServerRestAndWsPortOffset);

        return uriBuilder.Uri;
    }

    private async Task<ManagementServerUrisData> GetManagementServerUris(Uri addressResolverUri, CancellationToken cancellationToken)
    {
        var rawUris = await GetRawUris(addressResolverUri, cancellationToken);
        // A body of null deserializes to null, which the caller treats as a missing identity
        // provider.
        return JsonConvert.DeserializeObject<ManagementServerUrisData>(rawUris);
    }

    private Uri GetAddressResolverUri()
    {
        var ub = new UriBuilder(GetManagementServerAddress());
        ub.Path = "/managementserver/.Well-known/uris";
        return ub.Uri;
    }

    private Uri GetRegistrationServiceUri()
    {
        var ub = new UriBuilder(GetManagementServerAddress());
        ub.Path = "/ManagementServer/ServiceRegistrationServiceOAuth.svc";
        return ub.Uri;
    }

    /// <summary>
    /// Virtual, so a derived class can supply a different registration client; the private resolve
    /// method disposes whatever this returns.
    /// </summary>
    public virtual IServiceRegistrationService GetServiceRegistrationService(Uri registrationService, System.IdentityModel.Tokens.Jwt.JwtSecurityToken identityToken) =>
        new ServiceRegistrationProxy(registrationService, identityToken);

    private async Task<string> GetRawUris(Uri urisRequestAddress, CancellationToken cancellationToken)
    {
        using var urisResponse = await _httpClient.GetAsync(urisRequestAddress, cancellationToken);
        // A non-success status throws HttpRequestException, which ResolveIdpAddressesAsync logs
        // and retries.
        urisResponse.EnsureSuccessStatusCode();

        return await urisResponse.Content.ReadAsStringAsync(cancellationToken);
    }

    public virtual Uri GetManagementServerAddress()
    {
        // A missing key yields null, and new Uri then throws ArgumentNullException; a relative or
        // malformed value throws UriFormatException.
        var addr = _configuration.GetValue<string>("ReverseProxy:Clusters:managementserver:Destinations:hostname:Address");
        return new Uri(addr);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Calls with disposing false and repeated calls do nothing; only the HTTP client is
        // released.
        if (!disposing || _disposed)
        {
            return;
        }

        _httpClient.Dispose();
        _disposed = true;
    }
}
