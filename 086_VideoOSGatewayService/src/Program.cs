// The API gateway's start (the first commit holds none): the reverse proxy its configuration keys
// name (ReverseProxy:Clusters:managementserver:...) in front of the management server, and the
// WebSocket relay to the event server at /api/ws/events/v1.
global using IHttpClientFactory = VideoOS.Common.EnvironmentServices.Web.IHttpClientFactory;
using System;
using System.Collections.Specialized;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.Common.WebSockets;
using VideoOS.GatewayService.Utilities.Oem;
using VideoOS.GatewayService.WebSocketProxy;
using VideoOS.Utilities.Cryptography;
using WebSocket = VideoOS.Common.WebSockets.Net7.WebSocket;

var builder = WebApplication.CreateBuilder(args);
// The proxy's routes and clusters come from the "ReverseProxy" configuration section; the
// endpoints serving them are added by MapReverseProxy further down.
builder.Services.AddReverseProxy().LoadFromConfig(builder.Configuration.GetSection("ReverseProxy"));
builder.Services.AddSingleton<IGatewayServiceOemResource, GatewayServiceOemResource>();
builder.Services.AddSingleton<IDataLocation, DataLocationProvider>();
builder.Services.AddSingleton<ISecretProvider, VmsSecretProvider>();
builder.Services.AddSingleton<ISecretHandlerCheckExt, SecretHandlerCheckExt>();
builder.Services.AddSingleton<ITokenCacheFactory, TokenCacheFactory>();
builder.Services.AddSingleton<IHttpClientFactory, HttpClientFactory>();
builder.Services.AddSingleton<IVmsAddressResolver, VmsAddressResolver>();
builder.Services.AddTransient<IFileSystemWatcher, FileSystemWatcherWrapper>();
builder.Services.AddSingleton<IVmsTokenProvider, VmsTokenProvider>();
builder.Services.AddSingleton<VideoOS.Common.WebSockets.ILogger, WebSocketLoggerWrapper>();
// RelayAsync asks this factory for one processor per client connection, which stands between the
// client's WebSocket and the event server.
builder.Services.AddSingleton<IIncomingMessageProcessorFactory<string, string>, WebSocketMessageRelayFactory<string, string>>();

var app = builder.Build();
// Captured by RelayAsync and raised with Interlocked.Increment, so concurrent requests each get
// their own id; the first connection gets 1, and past int.MaxValue the value wraps to
// int.MinValue.
var connectionCount = 0;
// Must come before the relay is mapped, so that context.WebSockets can recognise and accept
// upgrade requests on that path.
app.UseWebSockets();
app.Map("/api/ws/events/v1", RelayAsync);
app.MapReverseProxy();

var tokenProvider = app.Services.GetRequiredService<IVmsTokenProvider>();
// The token provider is started in the background and not awaited, so app.Run is not held up; if
// Start throws, the error is only logged and the gateway keeps serving.
_ = Task.Run(async () =>
{
    try
    {
        await tokenProvider.Start();
    }
    catch (Exception e)
    {
        app.Logger.LogError(e, "The token provider did not start");
    }
});
app.Run();

// One client connection: a relay to the event server is created and checked before the client's
// WebSocket is accepted; a refusal answers with the gateway's JSON error body.
async Task RelayAsync(HttpContext context)
{
    if (!context.WebSockets.IsWebSocketRequest)
    {
        await RefuseAsync(context, HttpStatusCode.BadRequest, "A WebSocket request is expected");
        return;
    }

    var id = Interlocked.Increment(ref connectionCount);
    IIncomingServerMessageProcessor<string, string> processor;
    try
    {
        // A failure reported as HttpResponseException becomes the client's refusal, with that
        // status and message, before any WebSocket is accepted; other exceptions are not caught
        // here.
        processor = await context.RequestServices.GetRequiredService<IIncomingMessageProcessorFactory<string, string>>()
            .CreateAsync(id, context.RequestAborted);
    }
    catch (HttpResponseException e)
    {
        await RefuseAsync(context, e.StatusCode, e.Message);
        return;
    }

    // The finally block disposes the processor if it implements IDisposable, whether validation
    // refuses the client or the connection runs to its end.
    try
    {
        // Each header's values are joined by StringValues.ToString into one comma-separated
        // string, so a header sent twice reaches the processor as one entry.
        var headers = new NameValueCollection();
        foreach (var header in context.Request.Headers)
            headers.Add(header.Key, header.Value.ToString());
        var status = await processor.ValidateClientAsync(headers, context.RequestAborted);
        // Only 101 Switching Protocols counts as acceptance; any other status and description from
        // the processor is sent back to the client as the JSON error.
        if (status.StatusCode != HttpStatusCode.SwitchingProtocols)
        {
            await RefuseAsync(context, status.StatusCode, status.Description);
            return;
        }

        // The client is accepted only after validation, so a refused client gets an ordinary HTTP
        // response rather than a closed socket.
        using var webSocket = await context.WebSockets.AcceptWebSocketAsync();
        var logger = context.RequestServices.GetRequiredService<VideoOS.Common.WebSockets.ILogger>();
        // The connection runs with CancellationToken.None rather than RequestAborted, so it lasts
        // until RunAsync itself returns.
        await new WebSocketConnection<string, string>(processor, WebSocket.Create(webSocket), id, logger).RunAsync(CancellationToken.None);
    }
    finally
    {
        (processor as IDisposable)?.Dispose();
    }
}

// Writes the status, a JSON content type and the serialized ErrorResponse; it has to run before
// the response has started, because ASP.NET Core throws when StatusCode is set after that.
static Task RefuseAsync(HttpContext context, HttpStatusCode status, string message)
{
    context.Response.StatusCode = (int)status;
    context.Response.ContentType = "application/json";
    return context.Response.WriteAsync(JsonConvert.SerializeObject(ErrorResponse.Create(status, message)));
}

public partial class Program
{
}
