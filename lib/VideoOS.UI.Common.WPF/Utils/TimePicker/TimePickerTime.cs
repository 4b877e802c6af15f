/*
 * Shows a time of day as three two-digit text boxes and keeps a TimeSpan in step with them in both
 * directions. Setting Time normalizes the value and rewrites the boxes under the _updating flag,
 * so the TextChanged events this raises are ignored. Typing in any box rereads all three boxes and
 * colours each one by whether it is valid. Only when all three are valid does it store the new
 * time and raise TimeChanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace VideoOS.UI.Common.WPF.Utils.TimePicker
{
    /// <summary>
    /// Picks a time of day: hour, minute and second boxes. Time is the picked time (0 to 23:59:59);
    /// TimeChanged is raised when the user changes a box, not when Time is set from code.
    /// A box that does not hold a number in its range is shown red and leaves Time unchanged.
    /// </summary>
    public class TimePickerTime : UserControl
    {
        private readonly TextBox _hours = CreateBox();
        private readonly TextBox _minutes = CreateBox();
        private readonly TextBox _seconds = CreateBox();
        private TimeSpan _time;
        private bool _updating;

        public TimePickerTime()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(_hours);
            panel.Children.Add(new TextBlock { Text = ":", VerticalAlignment = VerticalAlignment.Center });
            panel.Children.Add(_minutes);
            panel.Children.Add(new TextBlock { Text = ":", VerticalAlignment = VerticalAlignment.Center });
            panel.Children.Add(_seconds);
            Content = panel;

            foreach (var box in new[] { _hours, _minutes, _seconds })
                box.TextChanged += OnBoxChanged;
            ShowTime();
        }

        public event EventHandler TimeChanged;

        public TimeSpan Time
        {
            get { return _time; }
            set
            {
                // Keeps only the hours, minutes and seconds parts and drops days and sign:
                // 1.02:03:04 becomes 02:03:04, and minus 1 h 30 min (Hours -1, Minutes -30)
                // becomes ((-1 % 24) + 24) % 24 = 23, so 23:30:00.
                _time = new TimeSpan(((value.Hours % 24) + 24) % 24, Math.Abs(value.Minutes), Math.Abs(value.Seconds));
                ShowTime();
            }
        }

        public void FocusOnHours()
        {
            _hours.Focus();
            _hours.SelectAll();
        }

        private static TextBox CreateBox()
        {
            // MaxLength 2 limits each box to 0-99; Read then checks the upper bound of the field.
            return new TextBox { Width = 28, MaxLength = 2, HorizontalContentAlignment = HorizontalAlignment.Center };
        }

        private void ShowTime()
        {
            // While this flag is set, OnBoxChanged skips the three TextChanged events raised
            // below, so a half-rewritten set of boxes is never read.
            _updating = true;
            _hours.Text = _time.Hours.ToString("00", CultureInfo.InvariantCulture);
            _minutes.Text = _time.Minutes.ToString("00", CultureInfo.InvariantCulture);
            _seconds.Text = _time.Seconds.ToString("00", CultureInfo.InvariantCulture);
            _updating = false;
        }

        private void OnBoxChanged(object sender, TextChangedEventArgs e)
        {
            if (_updating)
                return;
            int hours, minutes, seconds;
            // The non-short-circuit & calls Read on all three boxes, so every invalid box turns
            // red even when an earlier box has already failed.
            bool valid = Read(_hours, 23, out hours) & Read(_minutes, 59, out minutes) & Read(_seconds, 59, out seconds);
            if (!valid)
                return;
            _time = new TimeSpan(hours, minutes, seconds);
            TimeChanged?.Invoke(this, EventArgs.Empty);
        }

        private static bool Read(TextBox box, int max, out int value)
        {
            // NumberStyles.None accepts digits only, so a sign, a space or empty text fails; "7"
            // reads as 7, and "24" in the hours box fails against max 23.
            bool valid = int.TryParse(box.Text, NumberStyles.None, CultureInfo.InvariantCulture, out value) && value <= max;
            box.Foreground = valid ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            return valid;
        }
    }
}
