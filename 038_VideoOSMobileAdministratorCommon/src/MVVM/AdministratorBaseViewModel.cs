/*
 * Abstract base for administrator view models. Derived classes implement the content and lifecycle
 * members and route their property setters through SetViewModelProperty, so a real change in value
 * raises ServerConfigurationChangeOccurred. The UI dispatcher given to the constructor is kept for
 * derived classes to use.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using VideoOS.Mobile.Administrator.Common.Interfaces;
using VideoOS.Mobile.UI.ViewModel.MVVM;
using VideoOS.Platform;

namespace VideoOS.Mobile.Administrator.Common.MVVM
{
    public abstract class AdministratorBaseViewModel : ViewModelBase, IAdministratorViewModel
    {
        protected Dispatcher _uiDispatcher;

        public virtual IServerParams ServerParams { get; set; }

        public event EventHandler ServerConfigurationChangeOccurred;

        protected void OnServerConfigurationChangeOccurred()
        {
            ServerConfigurationChangeOccurred?.Invoke(this, EventArgs.Empty);
        }

        protected AdministratorBaseViewModel(Dispatcher uiDispatcher)
        {
            _uiDispatcher = uiDispatcher;
        }

        public abstract bool ValidateData();

        public abstract void FillContent(Item item);

        public abstract void UpdateItem(Item item);

        public abstract void ClearContent();

        public abstract void InitDefaultValues();

        public abstract void OnActivated();

        public abstract void OnDeactivated();

        /// <summary>
        /// Returns SetProperty's result. The event fires only when that result reports a change and
        /// the flag is true, so pass false for updates that must not count as a configuration
        /// change.
        /// </summary>
        protected virtual bool SetViewModelProperty<T>(ref T storage, T value, bool raiseConfigurationChangedByUserEvent = true, [CallerMemberName] string propertyName = null)
        {
            var result = SetProperty(ref storage, value, propertyName);
            if (result && raiseConfigurationChangedByUserEvent)
            {
                OnServerConfigurationChangeOccurred();
            }
            return result;
        }
    }
}
