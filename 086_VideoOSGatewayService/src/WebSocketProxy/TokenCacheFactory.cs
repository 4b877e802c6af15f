/*
 * Creates a token cache for a client identity. After null checks on the server, client id and
 * secret, it wraps an identity server token handler built from those values and a fixed
 * "managementserver" string.
 */
using System;
using VideoOS.IdentityServer.Common;
using VideoOS.IdentityServer.Common.Handlers;

namespace VideoOS.GatewayService.WebSocketProxy;

public class TokenCacheFactory : ITokenCacheFactory
{
    public ITokenCache Create(Uri autorizationServer, string clientId, string secret)
    {
        // Only null is rejected; empty strings pass through to the handler.
        if (autorizationServer == null)
        {
            throw new ArgumentNullException(nameof(autorizationServer));
        }

        if (clientId == null)
        {
            throw new ArgumentNullException(nameof(clientId));
        }

        if (secret == null)
        {
            throw new ArgumentNullException(nameof(secret));
        }

        return new TokenCache(new IdentityServerTokenHandler(new IdentityServerClientSettings(autorizationServer, clientId), "managementserver", secret));
    }
}
