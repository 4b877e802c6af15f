// Stands in for IIS: starts the incident manager web API (part 048) as its application start would (logger, data-access
// hooks, the database, the token cache, the audit log, the licence check and the retention clean-up, routes and filters),
// with the settings of IMWebApiHost.exe.config, and serves it on 127.0.0.1 through an HttpListener handing each request
// to Web API's HttpServer. A request's bearer token (issued and signed by the identity provider the settings name, checked
// against the signing keys its OpenID discovery publishes) becomes the caller's identity, as IIS's token authentication
// does; a token it can't accept is answered 401.
// Usage: IMWebApiHost <port>
using System;
using System.Configuration;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Routing;
using Microsoft.IdentityModel.Protocols;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;
using VideoOS.IM.Common.Service.Abstractions;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Service;
using VideoOS.IM.Server.Service.ConfigSettings;
using VideoOS.IM.Server.Service.DALImplementation;
using VideoOS.IM.Server.Service.DALImplementation.Repository;
using VideoOS.IM.Server.Service.ExternalAgents;
using VideoOS.IM.Server.Service.Licenses;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.IM.Server.Service.OidcTokens;
using VideoOS.IM.Server.Service.RetentionTimes;
using VideoOS.IM.Server.Service.RetentionTimes.Decorators;
using VideoOS.IM.Server.Service.Time;
using VideoOS.IM.Server.Service.WindowsRegistries;
using VideoOS.IM.Server.WebApi.App_Start;

public static class Program
{
    private static readonly HttpConfiguration _config = new HttpConfiguration();

    // The identity provider's discovery document and signing keys, fetched from the settings' authority (http on 127.0.0.1
    // here) when first needed and refreshed as a host does.
    private static readonly ConfigurationManager<OpenIdConnectConfiguration> _identityProvider = new ConfigurationManager<OpenIdConnectConfiguration>(
        ConfigSettingsService.Instance.AuthorizationServerUri.ToString().TrimEnd('/') + "/.well-known/openid-configuration",
        new OpenIdConnectConfigurationRetriever(), new HttpDocumentRetriever { RequireHttps = false });

    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: IMWebApiHost <port>");
            return 2;
        }

        var settings = ConfigurationManager.AppSettings;
        var connectionString = ConfigurationManager.ConnectionStrings["IncidentManager"].ConnectionString;
        LoggerProvider.Instance.InitLogger(settings["DataFolder"]);
        GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementation = () => new DtoLocalServiceDAL(connectionString);
        GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementationForBackground = () => new DtoLocalServiceDAL(connectionString);
        try
        {
            new RepositoryEntityFrameworkService().Initialize(connectionString);
        }
        catch (Exception e)
        {
            Report("database", e);
        }
        S2STokenService.Instance.InitializeTokenCache();
        LoggerProvider.Instance.AuditLogger.Initialize(new Uri(settings["LogServerUri"]));

        LicenseValidationStatusService.Instance.InitVerifyLicenseValidationStatus(new WinRegistryService(), WebApiClient.Instance, LoggerProvider.Instance, OemResourceService.Instance);
        Console.WriteLine($"licence valid: {LicenseValidationStatusService.Instance.IsLicenseValid}");
        LicenseValidationStatusService.Instance.StartVerifyLicenseValidationStatusAsync(null).ContinueWith(t => Report("licence check", t.Exception), TaskContinuationOptions.OnlyOnFaulted);

        var backgroundDal = (ADtoDAL)GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementationForBackground();
        backgroundDal.RefreshGlobalSettingsManager();
        IncidentRetentionTimeCleanupService.Instance.InitApplyIncidentRetentionAfter(new RetentionTimeIncidentDecorator(), new UtcLocalTimeProvider(), backgroundDal.GlobalSettingsManager);
        IncidentRetentionTimeCleanupService.Instance.StartApplyingRetentionTimeCleanupAsync().ContinueWith(t => Report("retention clean-up", t.Exception), TaskContinuationOptions.OnlyOnFaulted);

        WebApiConfig.Register(_config);
        _config.EnsureInitialized();
        var invoker = new HttpMessageInvoker(new HttpServer(_config));

        var listener = new HttpListener();
        var prefix = $"http://127.0.0.1:{args[0]}/";
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine($"listening on {prefix}webapi/v1/");
        while (true)
        {
            var context = listener.GetContext();
            Task.Run(() => ServeAsync(invoker, context));
        }
    }

    private static void Report(string job, Exception e)
    {
        var error = e is AggregateException aggregate ? aggregate.GetBaseException() : e;
        Console.WriteLine($"{job}: {error.GetType().Name}: {error.Message}");
        LoggerProvider.Instance.Logger.LogError($"{job}: {error}");
    }

    /// <summary>
    /// The caller of a request with "Authorization: Bearer &lt;token&gt;": the token's claims, when it was issued by the
    /// identity provider of the settings, is signed with one of its keys and has not expired; null when it has no bearer token.
    /// </summary>
    public static ClaimsPrincipal Authenticate(HttpRequestMessage request)
    {
        var authorization = request.Headers.Authorization;
        if (authorization == null || !"Bearer".Equals(authorization.Scheme, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        var parameters = new TokenValidationParameters
        {
            ValidIssuer = ConfigSettingsService.Instance.AuthorizationServerUri.ToString(),
            ValidateAudience = false,
            IssuerSigningKeys = _identityProvider.GetConfigurationAsync().GetAwaiter().GetResult().SigningKeys,
            NameClaimType = "name",
        };
        var handler = new JwtSecurityTokenHandler { MapInboundClaims = false };
        return handler.ValidateToken(authorization.Parameter, parameters, out _);
    }

    private static async Task ServeAsync(HttpMessageInvoker invoker, HttpListenerContext context)
    {
        try
        {
            var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), context.Request.Url);
            if (context.Request.HasEntityBody)
            {
                request.Content = new StreamContent(context.Request.InputStream);
                if (context.Request.ContentType != null)
                {
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", context.Request.ContentType);
                }
            }
            foreach (var name in context.Request.Headers.AllKeys.Where(n => !n.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)))
            {
                request.Headers.TryAddWithoutValidation(name, context.Request.Headers.GetValues(name));
            }

            ClaimsPrincipal caller = null;
            try
            {
                caller = Authenticate(request);
            }
            catch (Exception e) when (e is SecurityTokenException || e is ArgumentException)
            {
                Console.WriteLine($"{request.Method} {request.RequestUri.PathAndQuery}: token refused: {e.Message}");
                context.Response.StatusCode = 401;
                return;
            }
            if (caller != null)
            {
                request.SetRequestContext(new HttpRequestContext { Principal = caller, Configuration = _config, Url = new UrlHelper(request), VirtualPathRoot = "/" });
            }
            var response = await invoker.SendAsync(request, CancellationToken.None);
            context.Response.StatusCode = (int)response.StatusCode;
            context.Response.StatusDescription = response.ReasonPhrase ?? response.StatusCode.ToString();
            Console.WriteLine($"{request.Method} {request.RequestUri.PathAndQuery} ({caller?.Identity?.Name ?? "anonymous"}) -> {(int)response.StatusCode} {response.ReasonPhrase}");
            if (response.Content != null)
            {
                context.Response.ContentType = response.Content.Headers.ContentType?.ToString();
                var body = await response.Content.ReadAsByteArrayAsync();
                await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"error: {e}");
            context.Response.StatusCode = 500;
        }
        finally
        {
            context.Response.Close();
        }
    }
}
