/*
 * Sends service host log calls to LogManager.Write. Debug prefixes the service name, as "[svc]
 * text", while Info and Error write only the message, without the service or the exception.
 */
using System;
using VideoOS.Installer.Logging;
using VideoOS.ServiceHost.Common;

namespace EventServerTaskPlugin
{
    internal class LogManagerWrapper : ICommunicationServiceHostLog
    {
        public void Debug(string service, string format)
        {
            LogManager.Write($"[{service}] {format}");
        }

        public void Info(object service, string message)
        {
            LogManager.Write(message);
        }

        public void Error(object service, string message, Exception error)
        {
            LogManager.Write(message);
        }
    }
}
