/*
 * Writes each event to the host's log as one line: the event name, then its key=value pairs joined
 * by spaces, with a null value printed as nothing after the equals sign.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform;

namespace VideoOS.Plugins.AdaptiveView.Telemetry
{
    /// <summary>
    /// Hands telemetry events to the host's log.
    /// </summary>
    public class TelemetryConnector
    {
        /// <summary>
        /// Virtual, so a derived connector can override where events go.
        /// </summary>
        public virtual void Send(string eventName, IDictionary<string, string> properties)
        {
            EnvironmentManager.Instance.Log(false, "AdaptiveView.Telemetry",
                eventName + " " + string.Join(" ", properties.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
