/*
 * Provides a one-shot timeout on the WPF dispatcher thread. Start attaches the tick handler, sets
 * the interval, starts the timer and records the UTC start time. The first tick detaches the
 * handler and raises OnTimeout, but it does not stop the timer, so IsRunning stays true until Stop
 * is called.
 */
using System;
using System.Windows.Threading;
using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;

namespace VideoOS.Plugins.Blurring.SC.Domain
{
    internal sealed class BlurBackgroundTimer : ITimer
    {
        public event EventHandler OnTimeout;
        public DateTime StartedTime { get; private set; }
        /// <summary>
        /// This value is now minus StartedTime, so it counts up from zero after Start. For example,
        /// 90 seconds after Start it is 00:01:30.
        /// </summary>
        public TimeSpan TimeLeft => DateTime.UtcNow - StartedTime;
        public TimeSpan Interval => _timer.Interval;
        public bool IsRunning => _timer.IsEnabled;

        private readonly DispatcherTimer _timer = new DispatcherTimer();
        
        public void Start(TimeSpan timeout)
        {
            _timer.Tick += OnTick;
            _timer.Interval = timeout;
            _timer.Start();
            StartedTime = DateTime.UtcNow;
        }

        public void Stop()
        {
            _timer.Tick -= OnTick;
            _timer.Stop();
        }

        private void OnTick(object sender, EventArgs e)
        {
            _timer.Tick -= OnTick;
            OnTimeout?.Invoke(this, EventArgs.Empty);
        }
    }
}
