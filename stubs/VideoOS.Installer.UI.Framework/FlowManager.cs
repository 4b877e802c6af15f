// Stand-in for the installer framework's VideoOS.Installer.UI.Framework.FlowManager: pages hand control back to the
// installer's flow (e.g. when the last page closes). The host listens to FlowEventTriggered; the call is logged.
using System;
using System.Diagnostics;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.UI.Framework
{
    public static class FlowManager
    {
        public static event EventHandler<object> FlowEventTriggered;

        public static void TriggerEvent(object flowEvent)
        {
            LogManager.Write("FlowManager.TriggerEvent", TraceEventType.Information);
            FlowEventTriggered?.Invoke(null, flowEvent);
        }
    }
}
