/*
 * Extends SecretHandler with a check for whether the provider currently holds a temporary secret,
 * keeping its own reference to the provider it also passes to the base.
 */
using VideoOS.IdentityServer.Common;
using VideoOS.Utilities.Cryptography;

namespace VideoOS.GatewayService.WebSocketProxy;

public interface ISecretHandlerCheckExt : ISecretHandler
{
    bool TempSecretExists();
}

public class SecretHandlerCheckExt : SecretHandler, ISecretHandlerCheckExt
{
    private readonly ISecretProvider _provider;

    public SecretHandlerCheckExt(ISecretProvider provider)
        : base(provider) => _provider = provider;

    /// <summary>
    /// Returns true only when ReadTempSecret returns non-null; a null result or a SecretException
    /// gives false, and other exceptions propagate.
    /// </summary>
    public bool TempSecretExists()
    {
        try
        {
            return _provider.ReadTempSecret() != null;
        }
        catch (SecretException)
        {
            return false;
        }
    }
}
