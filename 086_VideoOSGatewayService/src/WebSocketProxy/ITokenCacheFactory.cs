using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using VideoOS.GatewayService.Utilities.Oem;
using VideoOS.GatewayService.WebSocketProxy;
using VideoOS.IdentityServer.Common.Handlers;

namespace VideoOS.GatewayService.WebSocketProxy;

/// <summary>
/// This factory can be used to create a token cache
/// </summary>
public interface ITokenCacheFactory
{
    /// <summary>
    /// Creates a token cache for the supplied authorization server and client
    /// </summary>
    /// <param name="autorizationServer">The autorization server</param>
    /// <param name="clientId">The client id to be used for storing tokens</param>
    /// <param name="secret">The secret to be used for for encrypting the tokens</param>
    /// <returns>A token cache</returns>
    ITokenCache Create(Uri autorizationServer, string clientId, string secret);
}
