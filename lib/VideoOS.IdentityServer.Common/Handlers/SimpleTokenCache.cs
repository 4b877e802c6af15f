namespace VideoOS.IdentityServer.Common.Handlers.IdentityServerToken
{
    /// <summary>A token cache with no start or stop: the first request fetches the token.</summary>
    public class SimpleTokenCache : TokenCache
    {
        public SimpleTokenCache(IIdentityServerTokenHandler handler) : base(handler)
        {
        }
    }
}
