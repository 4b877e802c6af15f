using System;
using System.IdentityModel.Tokens.Jwt;
using System.Threading;
using System.Threading.Tasks;

namespace VideoOS.IdentityServer.Common.Handlers
{
    /// <summary>Hands out a valid access token, asking the identity server again only when the kept one is about to expire.</summary>
    public interface ITokenCache : IDisposable
    {
        Task<JwtSecurityToken> RefreshToken(CancellationToken cancellationToken = default(CancellationToken));
    }

    public class TokenCache : ITokenCache
    {
        /// <summary>A token that expires within this margin is renewed before it is handed out.</summary>
        public static readonly TimeSpan RenewalMargin = TimeSpan.FromSeconds(60);

        private readonly IIdentityServerTokenHandler _handler;
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
        private JwtSecurityToken _token;

        public TokenCache(IIdentityServerTokenHandler handler)
        {
            _handler = handler ?? throw new ArgumentNullException(nameof(handler));
        }

        /// <summary>Fetches the first token.</summary>
        public async Task Start()
        {
            await RefreshToken().ConfigureAwait(false);
        }

        /// <summary>Forgets the kept token.</summary>
        public Task Stop()
        {
            _token = null;
            return Task.FromResult(0);
        }

        public async Task<JwtSecurityToken> RefreshToken(CancellationToken cancellationToken = default(CancellationToken))
        {
            await _lock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                if (_token == null || _token.ValidTo - RenewalMargin <= DateTime.UtcNow)
                    _token = await _handler.RequestTokenAsync(cancellationToken).ConfigureAwait(false);
                return _token;
            }
            finally
            {
                _lock.Release();
            }
        }

        public void Dispose()
        {
            _token = null;
            _lock.Dispose();
        }
    }
}
