namespace VideoOS.GatewayService.Utilities.Oem;
/// <summary>
/// Represent the regisitry info that are statically saved by installer
/// </summary>
public interface IGatewayServiceOemResource
{
    /// <summary>
    /// Short version of the company name
    /// </summary>
    string CompanyNameShort { get; }

    /// <summary>
    /// Display name for this gateway service
    /// </summary>
    string ApiGatewayDisplayName { get; }
    /// <summary>
    /// Installation directory of this gateway service
    /// </summary>
    string ApiGatewayInstallDir { get; }
}
