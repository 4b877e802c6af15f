/*
 * Shows a countdown to the DateTime supplied as DataContext. Each change stops any running timer
 * and computes the remaining time from UTC now. It then starts a one-second dispatcher timer that
 * subtracts a second and redraws the text. DateTime.MinValue means there is no expiry and shows
 * "-".
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace VideoOS.Plugins.Blurring.SC.Presentation.Views
{
    public partial class CountdownUserControl : UserControl
    {
        private DispatcherTimer _timer;
        private TimeSpan time;
        
        public CountdownUserControl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext == null)
            {
                return;
            }

            // DataContext must be a boxed DateTime, or this unboxing throws. The DateTime must be
            // in UTC because it is compared against DateTime.UtcNow.
            var expirationTime = (DateTime)DataContext;
            if (_timer != null && _timer.IsEnabled)
            {
                _timer.Stop();
            }

            if (expirationTime == DateTime.MinValue)
            {
                time = TimeSpan.Zero;
                SetTimerString();
                return;
            }

            // An expiry already in the past gives a negative time. The text then stays "-" because
            // of the time > TimeSpan.Zero check.
            var timeLeft = expirationTime.Subtract(DateTime.UtcNow);
            time = TimeSpan.FromSeconds(timeLeft.TotalSeconds);

            // The timer object is replaced on every DataContext change. The old timer was stopped
            // above so that two timers do not tick at once.
            _timer = new DispatcherTimer(new TimeSpan(0, 0, 1), DispatcherPriority.Normal, (s, args) =>
            {
                if (time == TimeSpan.Zero)
                {
                    _timer.Stop();
                }
                else
                {
                    time = time.Add(TimeSpan.FromSeconds(-1));
                }

                SetTimerString();
            }, System.Windows.Application.Current.Dispatcher);

            _timer.Start();
        }

        private void SetTimerString()
        {
            var value = "-";
            // Reached from the MinValue branch before any timer exists, _timer is still null
            // here.
            if (_timer != null && _timer.IsEnabled && time > TimeSpan.Zero)
            {
                // Hours are shown only from one hour upward. For example, 1 h 2 min 3 s renders as
                // "01:02:03", and 4 min 5 s renders as "04:05".
                var format = time.TotalHours >= 1
                    ? @"hh\:mm\:ss"
                    : @"mm\:ss";

                value = time.ToString(format, CultureInfo.InvariantCulture);
            }

            CountDown.Text = value;
        }
    }
}
