/*
 * JSON reply listing sites, read from the property "array"; the list starts empty, never null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VideoOS.IM.Server.Service.Licenses.DTOs
{
    internal sealed class SitesResponse
    {
        [JsonProperty("array")]
        public List<Site> Sites { get; set; } = new List<Site>();
    }
}
