/*
 * File-based secret provider rooted at the same directory DataLocationProvider computes, passing
 * the base the file names idp.tmp and idp.sec.
 */
using System;
using System.IO;
using VideoOS.GatewayService.Utilities.Oem;
using VideoOS.Utilities.Cryptography;

namespace VideoOS.GatewayService.WebSocketProxy;

public class VmsSecretProvider : FileSecretProvider
{
    /// <summary>
    /// The OEM lookups run once here, so a missing resource makes construction throw
    /// InvalidOemResourceException.
    /// </summary>
    public VmsSecretProvider(IGatewayServiceOemResource oemResources)
        : base(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                oemResources.CompanyNameShort,
                oemResources.ApiGatewayInstallDir),
            "idp.tmp",
            "idp.sec")
    {
    }
}
