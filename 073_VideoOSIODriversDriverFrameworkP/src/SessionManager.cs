using System;
using System.Collections.Generic;
using VideoOS.Platform.DriverFramework;

namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    /// <summary>
    /// One connection of the recording server to a hardware through the hosted driver; the driver's
    /// container is set once the driver has connected.
    /// </summary>
    public class SessionContext
    {
        public SessionContext(int sessionId, Uri url)
        {
            SessionId = sessionId;
            Url = url;
        }

        public int SessionId { get; }

        public Uri Url { get; }

        public Container Container { get; set; }
    }

    /// <summary>
    /// The sessions of this driver process by id. Ids count up from 1 and are not reused while the
    /// process runs.
    /// </summary>
    public class SessionManager
    {
        private readonly Dictionary<int, SessionContext> _sessions = new Dictionary<int, SessionContext>();
        private readonly object _lock = new object();
        private int _lastSessionId;

        public SessionContext AddContext(Uri url)
        {
            lock (_lock)
            {
                var context = new SessionContext(++_lastSessionId, url);
                _sessions.Add(context.SessionId, context);
                return context;
            }
        }

        /// <summary>Returns null for an unknown id.</summary>
        public SessionContext Get(int sessionId)
        {
            lock (_lock)
            {
                _sessions.TryGetValue(sessionId, out var context);
                return context;
            }
        }

        public void Remove(int sessionId)
        {
            lock (_lock)
            {
                _sessions.Remove(sessionId);
            }
        }
    }
}
