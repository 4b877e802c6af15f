// Stand-in for the installer framework's VideoOS.Installer.Interfaces.Logging: the installer log handed to plug-ins.
using System.Diagnostics;

namespace VideoOS.Installer.Interfaces.Logging
{
    public interface ILog
    {
        void LogWrite(string message, TraceEventType eventType);
    }
}
