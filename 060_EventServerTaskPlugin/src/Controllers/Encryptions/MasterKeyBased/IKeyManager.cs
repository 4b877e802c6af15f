/*
 * Exposes the unencrypted master key as a byte array annotated as never null.
 */
namespace EventServerTaskPlugin.Controllers.Encryptions.MasterKeyBased
{
    internal interface IKeyManager
    {
            [EventServerTaskPlugin.Annotations.NotNull]
            byte[] UnencryptedMasterKey { get; }
    }
}
