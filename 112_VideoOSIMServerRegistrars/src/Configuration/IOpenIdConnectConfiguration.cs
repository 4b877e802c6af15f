/*
 * Declares a readable and writable OpenID Connect authorization server address, held as a Uri.
 */
namespace VideoOS.IM.Server.Registrars.Configuration {
    using System;

    public interface IOpenIdConnectConfiguration {
        Uri AuthorizationServerAddress { get; set; }
    }
}
