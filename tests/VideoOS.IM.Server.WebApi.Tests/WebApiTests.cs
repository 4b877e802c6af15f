using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Service.ExternalAgents;
using VideoOS.IM.Server.Service.Licenses;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.IM.Server.Service.WindowsRegistries;
using VideoOS.IM.Server.WebApi.App_Start;
using Xunit;

public class WebApiTests
{
    [Fact]
    public async Task Requests_AreRefusedWith402WithoutAValidLicence()
    {
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "im-webapi-registry"));
        LoggerProvider.Instance.InitLogger(Path.Combine(Path.GetTempPath(), "im-webapi-test"));
        var registry = new WinRegistryService();
        registry.WriteRegistryValue("ManagementServerAddress", "http://127.0.0.1:1/");
        LicenseValidationStatusService.Instance.InitVerifyLicenseValidationStatus(registry, WebApiClient.Instance, LoggerProvider.Instance, OemResourceService.Instance);
        VideoOS.IM.Server.Service.GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementation = () => new VideoOS.IM.Server.Service.DALImplementation.DtoLocalServiceDAL("Server=127.0.0.1,1;Connect Timeout=2");
        var config = new HttpConfiguration();
        WebApiConfig.Register(config);
        config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
        var client = new HttpClient(new HttpServer(config));

        var refused = await client.GetAsync("http://127.0.0.1/webapi/v1/Incident?inPagingJson={}");
        var unknown = await client.GetAsync("http://127.0.0.1/webapi/v1/Nothing");

        Assert.False(LicenseValidationStatusService.Instance.IsLicenseValid);
        Assert.Equal((HttpStatusCode)402, refused.StatusCode);
        Assert.Contains("Northwind Incident Manager", refused.ReasonPhrase);
        Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
    }
}
