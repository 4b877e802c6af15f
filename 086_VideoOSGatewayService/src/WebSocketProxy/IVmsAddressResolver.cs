using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using VideoOS.GatewayService.Utilities;
using VideoOS.Utilities.Cryptography;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;

namespace VideoOS.GatewayService.WebSocketProxy;

/// <summary>
/// Resolve services and construct urls from data collection from VMS. Eg first we need the IDP, then getting an access token from the IDP on behalf of the MFP, and then call mgmt server get services. 
/// </summary>
public interface IVmsAddressResolver : IDisposable
{
    /// <summary>
    /// Resolve the Uri for the IDP (can be cached for a longer time).
    /// </summary>
    /// <returns> Uri for the IDP</returns>
    Task<Uri> ResolveIdpAddressesAsync(CancellationToken cancellationToken);


    /// <summary>
    /// Resolve the service WebSocket address
    /// </summary>
    /// <param name="identityToken">A token for the MFP machine account</param>
    /// <param name="cancellationToken"> cancellation token</param>
    Task<Uri> ResolveEventServerWebSocketAddressAsync(JwtSecurityToken identityToken, CancellationToken cancellationToken);

    /// <summary>
    /// Resolve the service address.
    /// </summary>
    /// <param name="identityToken">A token for the MFP machine account</param>
    /// <returns> Uri for the EWS</returns>
    Task<Uri> ResolveEventServerAddressAsync(JwtSecurityToken identityToken, CancellationToken cancellationToken);
}
