namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// Represents the progress step
    /// </summary>
    internal enum IisProgressStep
    {
        /// <summary>
        /// Unknown step
        /// </summary>
        Unknown,

        /// <summary>
        /// Create self-sign certificate step
        /// </summary>
        CreateSelfSignedCertificate,

        /// <summary>
        /// Create SSL certificate configuration step
        /// </summary>
        CreateSslCertificateConfiguration,

        /// <summary>
        /// Delete SSL certificate configuration step
        /// </summary>
        DeleteSslCertificateConfiguration,

        /// <summary>
        /// Create SSL binding step
        /// </summary>
        CreateSslBinding,

        /// <summary>
        /// Delete SSL binding step
        /// </summary>
        DeleteSslBinding,

        /// <summary>
        /// Disable SSL step
        /// </summary>
        DisableSsl
    }
}
