namespace VideoOS.GatewayService.WebSocketProxy
{
    using VideoOS.GatewayService.Utilities.Logger;
    using VideoOS.Utilities.Cryptography;

    /// <summary>
    /// Extension to the secret handler to allow checking of the temp secret
    /// </summary>
    public interface ISecretHandlerCheckExt : ISecretHandler
    {
        /// <summary>
        /// Check existence of the temp secret
        /// </summary>
        /// <returns>True if exist, false otherwise</returns>
        bool TempSecretExists();
    }
}
