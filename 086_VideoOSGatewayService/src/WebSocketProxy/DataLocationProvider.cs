/*
 * Builds the gateway's data directory from the common application data folder, the OEM company
 * short name and the OEM install directory; VmsSecretProvider roots its files at the same path.
 */
using System;
using System.IO;
using VideoOS.GatewayService.Utilities.Oem;

namespace VideoOS.GatewayService.WebSocketProxy;

public class DataLocationProvider : IDataLocation
{
    private readonly IGatewayServiceOemResource _applicationResources;

    public DataLocationProvider(IGatewayServiceOemResource applicationResources)
        => _applicationResources = applicationResources;

    /// <summary>
    /// The path is recomputed on every read, so each access repeats both OEM lookups; names Co and
    /// Gw give &lt;CommonAppData&gt;\Co\Gw.
    /// </summary>
    public string AbsolutePath =>
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            _applicationResources.CompanyNameShort,
            _applicationResources.ApiGatewayInstallDir
        );
}
