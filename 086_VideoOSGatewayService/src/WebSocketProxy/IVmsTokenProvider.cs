using System;
using System.Collections.Concurrent;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Threading.Tasks;
using VideoOS.IdentityServer.Common.Handlers;
using System.IdentityModel.Tokens.Jwt;
using VideoOS.GatewayService.Utilities.Oem;
using VideoOS.GatewayService.WebSocketProxy;
using VideoOS.IdentityServer.Common;

namespace VideoOS.GatewayService.WebSocketProxy;

/// <summary>
/// Provides the machine token for the MFP based on data in the VMS.
/// Based on a captured clientid and clientsecret. ClientSecret changes every 24hours, 
/// the new clientSecret is provided to the gateway service.
/// </summary>
public interface IVmsTokenProvider : IAsyncDisposable
{
    /// <summary>
    /// Each type of provider should have a single starting point, so they know when to initialize, receive push messages, update token etc.
    /// </summary>
    Task Start();

    /// <summary>
    /// For a proxy session/service. Cached token is returned if valid token is found in the cache with the same secret. If no token is found, a new token is requested from the authorization server - until successful or period timeout (2 min) is reached. After timeout, an empty token is returned. On following calls if no token is found in the cache, we wait for the authorization server to have a valid token again until timeout is reached. If the secret has been changed, new secret is requested from the admin service, and a request will be sent to the authorization server.
    /// </summary>
    /// <param name="waitForInitialization">If true, wait for auth serv to be online until secret is provided from admin service.</param>
    Task<JwtSecurityToken> GetTokenAsync(bool waitForInitialization);
}
