using System.ComponentModel;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Base view model showing a header and the progress of an operation.
    /// </summary>
    public class ProgressViewModel : INotifyPropertyChanged
    {
        private double _currentProgress;
        private string _header;

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///  Initializes a new instance of ProgressViewModel.
        /// </summary>
        public ProgressViewModel()
        {
            // Progress starts at 0 and the header starts empty, so bindings show blank text rather
            // than null.
            _currentProgress = 0;
            _header = "";
        }

        /// <summary> Get or set the Header in hardware configuration progress </summary>
        public string Header
        {
            get => _header;
            set
            {
                _header = value;
                OnPropertyChanged("Header");
            }
        }

        /// <summary> Set the progress of the BackgroundWorker thread </summary>
        public void SetProgress(int value)
        {
            CurrentProgress = value;
        }

        /// <summary> Fire the PropertyChanged event </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // The event may be raised from worker threads, and subscribers must handle that thread
            // themselves.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets or sets the current progress.
        /// </summary>
        /// <value>
        /// The current progress.
        /// </value>
        public double CurrentProgress
        {
            get => _currentProgress;
            // Private setter: progress can only change through SetProgress or a derived class.
            private set
            {
                _currentProgress = value;
                OnPropertyChanged("CurrentProgress");
            }
        }
    }
}
