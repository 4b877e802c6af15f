/*
 * Adapts a Microsoft.Extensions.Logging logger to the WebSocket library's logger interface,
 * forwarding each call with its template and arguments unchanged; LogInfo maps to LogInformation.
 */
using Microsoft.Extensions.Logging;
using VideoOS.Common.WebSockets;
using ILogger = VideoOS.Common.WebSockets.ILogger;

namespace VideoOS.GatewayService.WebSocketProxy;

public class WebSocketLoggerWrapper : ILogger
{
    private readonly Microsoft.Extensions.Logging.ILogger _innerLogger;

    /// <summary>
    /// The typed logger makes entries appear under this wrapper's category name.
    /// </summary>
    public WebSocketLoggerWrapper(Microsoft.Extensions.Logging.ILogger<WebSocketLoggerWrapper> innerLogger)
    {
        _innerLogger = innerLogger;
    }

    public void LogDebug(string entry, params object[] args)
    {
        _innerLogger.LogDebug(entry, args);
    }

    public void LogError(string entry, params object[] args)
    {
        _innerLogger.LogError(entry, args);
    }

    public void LogInfo(string entry, params object[] args)
    {
        _innerLogger.LogInformation(entry, args);
    }

    public void LogWarning(string entry, params object[] args)
    {
        _innerLogger.LogWarning(entry, args);
    }
}
