/*
 * Hosts the Web API in process through HttpServer, next to a local management server that also
 * acts as identity provider, to check licence gating, permissions and token checks. The first test
 * runs in order. Without a licence a request gets 402. Once the server grants the licence and
 * permissions and the licence checker sees it, create and list reach the DAL, which reports
 * failure inside an OK response. A caller without grants gets 403 and an unknown route 404. The
 * second test feeds the host's Authenticate a signed token and an unsigned one.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Routing;
using ManagementServerStandIn;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Service.ConfigSettings;
using VideoOS.IM.Server.Service.ExternalAgents;
using VideoOS.IM.Server.Service.Licenses;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.IM.Server.Service.OidcTokens;
using VideoOS.IM.Server.Service.WindowsRegistries;
using VideoOS.IM.Server.WebApi.App_Start;
using Xunit;

public class WebApiTests
{
    /// <summary>
    /// Kind id both grants below are given for.
    /// </summary>
    private const string IncidentKind = "743C1A10-C864-4F9F-8A56-57F31E42D1DB";

    [Fact]
    public async Task LicenceRefusedGives402_ThenWithALicenceAndPermission_CreateAndListReachTheDatabase_WithoutPermission403()
    {
        // Points Mono's registry emulation at a temp folder before anything writes registry
        // values.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "im-webapi-registry"));
        LoggerProvider.Instance.InitLogger(Path.Combine(Path.GetTempPath(), "im-webapi-test"));
        // The server listens on the port the configured authorization server URI names.
        using (var server = new ManagementServer(ConfigSettingsService.Instance.AuthorizationServerUri.Port))
        {
            // The client id and the secret written to idp.tmp must match for the service's own
            // token requests to succeed.
            server.AddClient(ConfigSettingsService.Instance.ClientRegistrationId.ToString(), "im-test-secret");
            server.Start();
            Directory.CreateDirectory(OemResourceService.Instance.CommonApplicationDataFolder);
            File.WriteAllText(Path.Combine(OemResourceService.Instance.CommonApplicationDataFolder, "idp.tmp"), "im-test-secret");
            var registry = new WinRegistryService();
            // Written before the licence check is initialized with this same registry service.
            registry.WriteRegistryValue("ManagementServerAddress", server.BaseUri.ToString());
            S2STokenService.Instance.InitializeTokenCache();
            LicenseValidationStatusService.Instance.InitVerifyLicenseValidationStatus(registry, WebApiClient.Instance, LoggerProvider.Instance, OemResourceService.Instance);
            // Every request's DAL targets an address with no database, so requests that pass the
            // filters end with Success false.
            VideoOS.IM.Server.Service.GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementation = () => new VideoOS.IM.Server.Service.DALImplementation.DtoLocalServiceDAL("Server=127.0.0.1,1;Database=IncidentManager;User Id=sa;Password=x;Connect Timeout=2");
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            // Full error details make the message on the created-response assertion useful when it
            // is not OK.
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            var client = new HttpClient(new HttpServer(config));

            // Request puts a claims principal straight into the request context, so no bearer
            // token is sent.
            var refused = await client.SendAsync(Request(config, HttpMethod.Get, "Incident?inPagingJson={}", "operator"));
            Assert.False(LicenseValidationStatusService.Instance.IsLicenseValid);
            Assert.Equal((HttpStatusCode)402, refused.StatusCode);
            Assert.Contains("Northwind Incident Manager", refused.ReasonPhrase);

            // Only this test grants the licence and the caller's permissions at the management server.
            server.LicenseInstalledProducts["IncidentManager"] = "unrestricted";
            server.Grant("operator", IncidentKind, "GENERIC_WRITE");
            server.Grant("operator", IncidentKind, "GENERIC_READ");
            // With a ten-minute interval the test depends on a pass arriving early, and polls up
            // to 100 times at 100 ms, about ten seconds, for IsLicenseValid.
            var checking = LicenseValidationStatusService.Instance.StartVerifyLicenseValidationStatusAsync(TimeSpan.FromMinutes(10));
            for (int i = 0; i < 100 && !LicenseValidationStatusService.Instance.IsLicenseValid; i++)
                await Task.Delay(100);
            Assert.True(LicenseValidationStatusService.Instance.IsLicenseValid);

            var created = await client.SendAsync(Request(config, HttpMethod.Post, "Incident", "operator", "{\"Description\":\"Test\"}"));
            var listed = await client.SendAsync(Request(config, HttpMethod.Get, "Incident?inPagingJson={}", "operator"));
            // visitor has no grants, so the same create request must be refused with 403.
            var forbidden = await client.SendAsync(Request(config, HttpMethod.Post, "Incident", "visitor", "{\"Description\":\"Test\"}"));
            var unknown = await client.SendAsync(Request(config, HttpMethod.Get, "Nothing", "operator"));
            LicenseValidationStatusService.Instance.StopVerifyLicenseValidationStatus();

            Assert.True(created.StatusCode == HttpStatusCode.OK, await created.Content.ReadAsStringAsync());
            // The database failure travels in the JSON Success field, not in the status code.
            Assert.False((bool)JObject.Parse(await created.Content.ReadAsStringAsync())["Success"]);
            Assert.Equal(HttpStatusCode.OK, listed.StatusCode);
            Assert.False((bool)JObject.Parse(await listed.Content.ReadAsStringAsync())["Success"]);
            Assert.Equal(HttpStatusCode.Forbidden, forbidden.StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
        }
    }

    [Fact]
    public async Task HostTakesATokenTheIdentityProviderSigned_AndRefusesAnUnsignedOne()
    {
        using (var server = new ManagementServer(ConfigSettingsService.Instance.AuthorizationServerUri.Port))
        {
            server.AddClient("operator", "operator-secret");
            server.Start();
            // A client-credentials token for the client named operator, signed by the provider.
            var issued = await new IdentityServerTokenHandler(new IdentityServerClientSettings(server.Authority, "operator"), "managementserver", "operator-secret").RequestTokenAsync();
            // Same issuer and claims but no signing credentials, so the written token carries no
            // signature.
            var unsigned = new JwtSecurityToken(server.Authority.ToString(), null, new[] { new Claim("sub", "operator"), new Claim("name", "operator") }, null, DateTime.UtcNow.AddHours(1));
            HttpRequestMessage Bearer(string token) => new HttpRequestMessage { Headers = { Authorization = new AuthenticationHeaderValue("Bearer", token) } };

            // The name claim of the signed token becomes the principal's name.
            Assert.Equal("operator", Program.Authenticate(Bearer(issued.RawData)).Identity.Name);
            Assert.ThrowsAny<SecurityTokenException>(() => Program.Authenticate(Bearer(new JwtSecurityTokenHandler().WriteToken(unsigned))));
        }
    }

    /// <summary>
    /// Builds a request under /webapi/v1/ whose identity has the caller as subject and name, with
    /// name as the name claim type; JSON content is attached only when a body is given.
    /// </summary>
    private static HttpRequestMessage Request(HttpConfiguration config, HttpMethod method, string path, string caller, string json = null)
    {
        var request = new HttpRequestMessage(method, "http://127.0.0.1/webapi/v1/" + path);
        if (json != null)
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");
        var identity = new ClaimsIdentity(new[] { new Claim("sub", caller), new Claim("name", caller) }, "Bearer", "name", null);
        // The context carries the configuration, a UrlHelper and the principal that controllers
        // and filters read.
        request.SetRequestContext(new HttpRequestContext { Principal = new ClaimsPrincipal(identity), Configuration = config, Url = new UrlHelper(request), VirtualPathRoot = "/", IncludeErrorDetail = true });
        return request;
    }
}
