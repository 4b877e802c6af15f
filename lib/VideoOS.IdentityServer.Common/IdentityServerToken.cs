namespace VideoOS.IdentityServer.Common
{
    /// <summary>
    /// The token helpers under the name some callers use (IdentityServerToken.SimpleTokenCache); the same
    /// <see cref="Handlers.IdentityServerToken.SimpleTokenCache"/>.
    /// </summary>
    public static class IdentityServerToken
    {
        public class SimpleTokenCache : Handlers.IdentityServerToken.SimpleTokenCache
        {
            public SimpleTokenCache(Handlers.IIdentityServerTokenHandler handler) : base(handler)
            {
            }
        }
    }
}
