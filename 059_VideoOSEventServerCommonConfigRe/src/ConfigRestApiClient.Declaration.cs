using System = global::System;

namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    public partial class ConfigRestApiClient : ClientWithBearerToken, IConfigRestApiClient
    {
    }
}

#pragma warning restore 1591
