/*
 * Lets the user pick a date and time in a popup holding a calendar and a time picker, and exposes
 * the result through the two-way bindable Time property. An incoming Time is converted to local
 * time and stored in DisplayedDateTime, which drives the formatted DateTimeString shown in the
 * control. While the popup is open, calendar and picker changes rebuild DisplayedDateTime. When
 * the popup closes, the optional closed command runs and the value is written back to Time as UTC.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ComponentModel = System.ComponentModel;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views.UserControls
{
    public partial class TimeSelectionControl : UserControl, ComponentModel.INotifyPropertyChanged
    {
        public TimeSelectionControl()
        {
            InitializeComponent();

            // Inner XAML bindings resolve against the control's own properties, with
            // INotifyPropertyChanged covering the plain CLR ones.
            DataContext = this;
        }

        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register("Time", typeof(DateTime), typeof(TimeSelectionControl), new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, TimePropertyChanged));

        public static readonly DependencyProperty TimeSelectionClosedCommandProperty =
            DependencyProperty.Register("TimeSelectionClosedCommand", typeof(ICommand), typeof(TimeSelectionControl));

        public ICommand TimeSelectionClosedCommand
        {
            get { return (ICommand)GetValue(TimeSelectionClosedCommandProperty); }
            set { SetValue(TimeSelectionClosedCommandProperty, value); }
        }

        private static void TimePropertyChanged(DependencyObject instance, DependencyPropertyChangedEventArgs e)
        {
            var control = instance as TimeSelectionControl;
            // ToLocalTime treats a Utc or Unspecified value as UTC and leaves a Local one
            // unchanged, so bound values are expected in UTC.
            var time = ((DateTime)e.NewValue).ToLocalTime();

            if (control.DisplayedDateTime != time)
            {
                control.DisplayedDateTime = time;
            }
        }

        public DateTime Time
        {
            get { return (DateTime)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// Read once per instance from the client's selected time zone and used only when
        /// formatting DateTimeString.
        /// </summary>
        private System.TimeZoneInfo _timeZone = VideoOS.Platform.ClientControl.Instance.SelectedTimeZoneInfo;

        private DateTime _displayedDateTime;
        /// <summary>
        /// Set while Popup_Opened fills the calendar and picker, so their change handlers do not
        /// rebuild DisplayedDateTime from half-updated controls.
        /// </summary>
        private bool _updatingFromCode;

        public DateTime DisplayedDateTime
        {
            get { return _displayedDateTime; }
            set
            {
                if (_displayedDateTime != value)
                {
                    _displayedDateTime = value;

                    FirePropertyChanged();
                    // DateTimeString is derived from this value, so it is notified as well.
                    FirePropertyChanged("DateTimeString");
                }
            }
        }

        private bool _useSimpleModeStyle;

        public bool UseSimpleModeStyle
        {
            get { return _useSimpleModeStyle; }
            set
            {
                if (_useSimpleModeStyle != value)
                {
                    _useSimpleModeStyle = value;

                    FirePropertyChanged();
                }
            }
        }

        public string DateTimeString
        {
            get { return VideoOS.Utilities.DateTimeHelper.DateTimeFormatter.ConvertAndFormat(format: "G", sourceTimeZoneInfo: this._timeZone, toConvert: this.DisplayedDateTime, expandWithYesterdayAndTomorrow: false, showTimeZone: false); }
        }

        private void UpdateDisplayedDateTime()
        {
            // Falls back to the current date part when the calendar has no selection. Only hours,
            // minutes and seconds come from the picker, so milliseconds are dropped.
            var date = (calendar.SelectedDate != null) ? (DateTime)calendar.SelectedDate : _displayedDateTime;
            var time = timePicker.Time;

            DisplayedDateTime = new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds, DateTimeKind.Local);
        }

        private void Calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_updatingFromCode) { return; }

            UpdateDisplayedDateTime();

            // Capturing and at once releasing the mouse drops the capture the calendar keeps after
            // a date click, so the next click elsewhere is not swallowed.
            calendar.CaptureMouse();
            calendar.ReleaseMouseCapture();
        }

        private void timePicker_TimeChanged(object sender, EventArgs e)
        {
            if (_updatingFromCode) { return; }

            UpdateDisplayedDateTime();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Mouse.Capture(null);
        }

        private void Popup_Opened(object sender, EventArgs e)
        {
            _updatingFromCode = true;

            var localTime = _displayedDateTime.ToLocalTime();
            var localMidnight = new DateTime(localTime.Year, localTime.Month, localTime.Day);

            // Gives the time of day as a span from local midnight, so 14:05:30 local becomes a
            // 14:05:30 TimeSpan.
            timePicker.Time = localTime.Subtract(localMidnight);
            calendar.SelectedDate = localTime;
            calendar.DisplayDate = localTime;

            _updatingFromCode = false;

            timePicker.FocusOnHours();
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            // The command runs before Time is written back, so it still sees the previous Time
            // value.
            if (TimeSelectionClosedCommand != null && TimeSelectionClosedCommand.CanExecute(null))
            {
                TimeSelectionClosedCommand.Execute(null);
            }

            // Stored as UTC; when the value differs, this re-enters TimePropertyChanged, which
            // converts it back to local time.
            SetValue(TimeProperty, DisplayedDateTime.ToUniversalTime());

            timeSelectionControl.Focus();
        }

        private void Popup_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape || e.Key == Key.Return)
            {
                Mouse.Capture(null);
            }
        }

        public event ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the property name when this is called from a setter without
        /// arguments.
        /// </summary>
        private void FirePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
