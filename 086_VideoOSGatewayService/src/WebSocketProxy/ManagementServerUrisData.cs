/*
 * Gives the shape of the JSON fetched from the management server's well-known URIs endpoint;
 * VmsAddressResolver reads only IdentityProvider from it.
 */
namespace VideoOS.GatewayService.WebSocketProxy;

public class ManagementServerUrisData
{
    public string ProductVersion { get; set; }

    public string UnsecureManagementServer { get; set; }

    public string SecureManagementServer { get; set; }

    public string IdentityProvider { get; set; }

    public string[] ApiGateways { get; set; }
}
