using System.ComponentModel;
using System.Windows.Input;

namespace VideoOS.Mobile.UI.ViewModel.Interfaces
{
    /// <summary>
    /// Generic interface for MVVM ViewModels used within VideoOs apps
    /// </summary>
    public interface IViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        ///  Global flag to indicate the data load state for the ViewModel.
        /// </summary>
        bool IsBusy { get; set; }

        /// <summary>
        /// Raise an OnPropertyChanged event for all public properties.
        /// </summary>
        void OnPropertyChangedAll();

        /// <summary>
        /// Calls RaiseCanExecuteChanged of the DelegateCommandBase for the specified ICommand.
        /// </summary>
        /// <param name="command">CanExecute will be requeried if ICommand is of DelegateCommandBase type</param>
        void RaiseCanExecute(ICommand command);

        /// <summary>
        /// Calls for all public properties in current instance
        /// RaiseCanExecute(). Can be useful when a property change affects the "CanExecute" for different commands.
        /// </summary>
        void RaiseCanExecuteAll();
    }
}
