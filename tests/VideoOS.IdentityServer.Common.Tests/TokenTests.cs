/*
 * Tests token handling. CountingHandler issues JWTs with a chosen lifetime and counts its
 * requests, so TokenCache's reuse can be measured. FixedGet answers every GET with one status and
 * body and records the address it was asked for. TokenCache must reuse a token valid for an hour
 * and fetch again for one ending in 30 seconds. ReadToken takes access_token from the token JSON,
 * and IdpServerValidation builds the discovery address and reports OAuth only when discovery
 * succeeds.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IdentityServer.Common.Exceptions;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.IdentityServer.Common.Utilities;
using Xunit;

namespace VideoOS.IdentityServer.Common.Tests
{
    public class TokenTests
    {
        private class CountingHandler : IIdentityServerTokenHandler
        {
            private readonly TimeSpan _lifetime;
            public int Requests;

            public CountingHandler(TimeSpan lifetime) { _lifetime = lifetime; }

            public Task<JwtSecurityToken> RequestTokenAsync(CancellationToken cancellationToken = default(CancellationToken))
            {
                Requests++;
                var now = DateTime.UtcNow;
                // The not-before time is one minute in the past so the token is valid at once; it
                // expires at now plus the lifetime.
                return Task.FromResult(new JwtSecurityToken("idp", "managementserver", null, now.AddMinutes(-1), now + _lifetime));
            }

            public void Dispose() { }
        }

        private class FixedGet : IHttpGet
        {
            private readonly HttpStatusCode _status;
            private readonly string _body;
            public Uri Asked;

            public FixedGet(HttpStatusCode status, string body) { _status = status; _body = body; }

            public Task<HttpResponseMessage> GetAsync(Uri address, TimeSpan timeout)
            {
                Asked = address;
                return Task.FromResult(new HttpResponseMessage(_status) { Content = new StringContent(_body) });
            }
        }

        [Fact]
        public async Task TokenCache_KeepsValidToken_RenewsOneAboutToExpire()
        {
            var lasting = new CountingHandler(TimeSpan.FromHours(1));
            using (var cache = new TokenCache(lasting))
            {
                var first = await cache.RefreshToken();
                // Getting the same instance back means no new request was made, and Requests
                // confirms it.
                Assert.Same(first, await cache.RefreshToken());
                Assert.Equal(1, lasting.Requests);
            }

            // With only 30 seconds left the token counts as about to expire, so each RefreshToken
            // fetches again: two calls give two requests.
            var expiring = new CountingHandler(TimeSpan.FromSeconds(30));
            using (var cache = new TokenCache(expiring))
            {
                await cache.RefreshToken();
                await cache.RefreshToken();
                Assert.Equal(2, expiring.Requests);
            }
        }

        [Fact]
        public void ReadToken_TakesAccessToken_AndRejectsUnreadableOne()
        {
            var jwt = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken("idp", "vps", null, null, DateTime.UtcNow.AddHours(1)));
            // RawData equals the written JWT, which shows ReadToken parses the access_token field.
            Assert.Equal(jwt, IdentityServerTokenHandler.ReadToken("{\"access_token\":\"" + jwt + "\",\"expires_in\":3600}").RawData);
            // An access_token value that is not a JWT raises IdentityServerTokenException.
            Assert.Throws<IdentityServerTokenException>(() => IdentityServerTokenHandler.ReadToken("{\"access_token\":\"not-a-jwt\"}"));
        }

        [Fact]
        public async Task IdpServerValidation_OAuthOnlyWhenDiscoveryNamesTokenEndpoint()
        {
            var found = new FixedGet(HttpStatusCode.OK, "{\"issuer\":\"x\",\"token_endpoint\":\"https://ms/IDP/connect/token\"}");
            // Under Https discovery the http authority is rewritten to https, and
            // /.well-known/openid-configuration is appended to its path.
            var result = await new IdpServerValidation(found, 3, IdpDiscoveryType.Https, null).ValidateIdpServerAsync(new Uri("http://ms/IDP"));
            Assert.True(result.IsOAuthSupported);
            Assert.Equal("https://ms/IDP/.well-known/openid-configuration", found.Asked.AbsoluteUri);

            var missing = new FixedGet(HttpStatusCode.NotFound, "");
            // A 404 with an empty body yields IsOAuthSupported false instead of an exception.
            Assert.False((await new IdpServerValidation(missing, 3, IdpDiscoveryType.Http, null).ValidateIdpServerAsync(new Uri("http://ms/IDP"))).IsOAuthSupported);
        }
    }
}
