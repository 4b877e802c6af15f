using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Plugins.AdaptiveView.Telemetry
{
    /// <summary>
    /// Values by time, keeping only those within the time window of the newest one (playback may run backwards,
    /// so the distance counts either way).
    /// </summary>
    public class MovingList
    {
        private readonly TimeSpan _window;
        private readonly List<KeyValuePair<DateTime, int>> _values = new List<KeyValuePair<DateTime, int>>();

        public MovingList(TimeSpan window)
        {
            _window = window;
        }

        public void Add(DateTime time, int value)
        {
            lock (_values)
            {
                _values.Add(new KeyValuePair<DateTime, int>(time, value));
                _values.RemoveAll(v => (time - v.Key).Duration() > _window);
            }
        }

        public List<int> Values
        {
            get { lock (_values) return _values.Select(v => v.Value).ToList(); }
        }
    }
}
