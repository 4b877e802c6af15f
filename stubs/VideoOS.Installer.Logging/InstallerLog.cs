// Stand-in for the installer framework's logging (VideoOS.Installer.Logging): an ILog that writes to the installer log.
using System.Diagnostics;
using VideoOS.Installer.Interfaces.Logging;

namespace VideoOS.Installer.Logging
{
    public class InstallerLog : ILog
    {
        public void LogWrite(string message, TraceEventType eventType) => LogManager.Write(message, eventType);
    }
}
