using System.Threading.Tasks;
using VideoOS.IM.Server.Service.Annotations;

namespace VideoOS.IM.Server.Service.OidcTokens
{
    /// <summary>
    /// Server-to-Server token service.
    /// </summary>
    public interface IS2STokenService
    {
        /// <summary>
        /// Initializes the token cache.
        /// </summary>
        void InitializeTokenCache();

        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <returns>Access token string</returns>
        /// <exception cref="System.IdentityModel.Tokens.SecurityTokenValidationException">If it fails to get a token from the token server</exception>
        [NotNull]
        Task<string> GetAccessTokenAsync();
    }
}
