// Stands in for IIS: starts the incident manager web API (part 048) the way its missing Global.asax
// would (logger, data-access hook, licence check, routes and filters) and serves it on 127.0.0.1
// through an HttpListener handing each request to Web API's HttpServer.
// Usage: IMWebApiHost <port> <connection string> <management server address> [<data folder>]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Service;
using VideoOS.IM.Server.Service.DALImplementation;
using VideoOS.IM.Server.Service.ExternalAgents;
using VideoOS.IM.Server.Service.Licenses;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.IM.Server.Service.WindowsRegistries;
using VideoOS.IM.Server.WebApi.App_Start;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: IMWebApiHost <port> <connection string> <management server address> [<data folder>]");
            return 2;
        }

        var folder = args.Length > 3 ? args[3] : Path.Combine(Path.GetTempPath(), "IMWebApiHost");
        LoggerProvider.Instance.InitLogger(folder);
        GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementation = () => new DtoLocalServiceDAL(args[1]);
        GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementationForBackground = () => new DtoLocalServiceDAL(args[1]);

        // The management server address is what the set-management-server registrar (112) stores.
        var registry = new WinRegistryService();
        registry.WriteRegistryValue("ManagementServerAddress", args[2]);
        LicenseValidationStatusService.Instance.InitVerifyLicenseValidationStatus(registry, WebApiClient.Instance, LoggerProvider.Instance, OemResourceService.Instance);
        Console.WriteLine($"licence valid: {LicenseValidationStatusService.Instance.IsLicenseValid}");

        var config = new HttpConfiguration();
        WebApiConfig.Register(config);
        config.EnsureInitialized();
        var server = new HttpServer(config);
        var invoker = new HttpMessageInvoker(server);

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

            var response = await invoker.SendAsync(request, CancellationToken.None);
            context.Response.StatusCode = (int)response.StatusCode;
            context.Response.StatusDescription = response.ReasonPhrase ?? response.StatusCode.ToString();
            Console.WriteLine($"{request.Method} {request.RequestUri.PathAndQuery} -> {(int)response.StatusCode} {response.ReasonPhrase}");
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
