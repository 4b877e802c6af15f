using System;

namespace VideoOS.IdentityServer.Common.Handlers
{
    /// <summary>Where a client asks for its tokens, under which client id and grant.</summary>
    public class IdentityServerClientSettings
    {
        public IdentityServerClientSettings(Uri authority, string clientId, string grantType = "client_credentials")
        {
            Authority = authority ?? throw new ArgumentNullException(nameof(authority));
            ClientId = clientId;
            GrantType = grantType;
        }

        public Uri Authority { get; }

        public string ClientId { get; }

        public string GrantType { get; }

        /// <summary>The OpenID Connect token endpoint below the authority.</summary>
        public Uri TokenEndpoint => new Uri(Authority.AbsoluteUri.TrimEnd('/') + "/connect/token");
    }
}
