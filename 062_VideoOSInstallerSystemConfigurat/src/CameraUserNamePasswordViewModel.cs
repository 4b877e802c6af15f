using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Security;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// ViewModel containing and handling values for the <see cref="CameraUserNamePasswordControl"/>.
    /// </summary>
    public class CameraUserNamePasswordViewModel : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Set only once disposal has run with disposing true; a later Dispose call then skips the
        /// item loop.
        /// </summary>
        private bool _disposed = false;
        private ObservableCollection<IUserInformation> _userInfo;
        private bool _useHttp;
        private bool _useHttps = true;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userInformation">Initial value of userInfo</param>
        public CameraUserNamePasswordViewModel(ObservableCollection<IUserInformation> userInformation)
        {
            // The collection passed in is kept as is, not copied, so SetUsers and Dispose act on
            // the caller's instance.
            _userInfo = userInformation;
        }

        /// <summary>
        /// PropertyChanged event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// User information
        /// </summary>
        public ObservableCollection<IUserInformation> UserInfo
        {
            get { return _userInfo; }
        }

        /// <summary>
        /// Use HTTPS
        /// </summary>
        public bool UseHttps
        {
            get { return _useHttps; }
            set
            {
                _useHttps = value;
                OnPropertyChanged("UseHttps");
            }
        }

        /// <summary>
        /// Use HTTP (hypertext transfer protocol)
        /// </summary>
        public bool UseHttp
        {
            get { return _useHttp; }
            set
            {
                _useHttp = value;
                OnPropertyChanged("UseHttp");
            }
        }

        /// <summary>
        /// Set a new user collection to the UserInfo collection
        /// </summary>
        /// <param name="users"><see cref="IUserInformation"/> collection</param>
        public void SetUsers(System.Collections.Generic.IEnumerable<IUserInformation> users)
        {
            if (users == null)
            {
                throw new ArgumentNullException("users");
            }

            // Clears and refills the existing collection instead of replacing it, so bindings to
            // UserInfo keep seeing the same instance. Throws after Dispose, because UserInfo is
            // then null.
            UserInfo.Clear();
            foreach (var item in users)
            {
                UserInfo.Add(item);
            }
        }

        /// <summary>
        /// Called when the property changed (Used by INotifyPropertyChanged)
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Disposes the object
        /// </summary>
        public void Dispose()
        {
            // Public entry point; disposes the user items once and suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!_disposed)
                {
                    if (_userInfo != null)
                    {
                        // Each user item is disposed here, so callers must not use items from
                        // UserInfo after this view model is disposed.
                        foreach (var userInfoItem in _userInfo)
                        {
                            userInfoItem.Dispose();
                        }
                        // Dropping the reference makes UserInfo return null afterwards.
                        _userInfo = null;
                    }
                }
                // Set outside the inner check, so repeated calls leave it true and never dispose
                // items twice.
                _disposed = true;
            }
        }
    }
}
