/*
 * JSON reply listing installed license products, read from the property named "array"; the list
 * starts empty, never null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VideoOS.IM.Server.Service.Licenses.DTOs
{
    internal sealed class LicenseInformationResponse
    {
        [JsonProperty("array")]
        public List<LicenseInstalledProduct> LicenseInstalledProducts { get; set; } = new List<LicenseInstalledProduct>();
    }
}
