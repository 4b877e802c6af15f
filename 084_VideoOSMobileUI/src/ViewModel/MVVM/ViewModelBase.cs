using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using VideoOS.Mobile.UI.ViewModel.Extensions;
using VideoOS.Mobile.UI.ViewModel.Interfaces;

namespace VideoOS.Mobile.UI.ViewModel.MVVM
{
    /// <summary>
    /// Provides a base class for the support of the ViewModel part of the MVVM pattern. 
    /// </summary>
    public abstract class ViewModelBase : BindableBase, IViewModelBase
    {
        /// <summary>
        /// Counter rather than flag so nested busy operations overlap: two sets to true need two
        /// sets to false before IsBusy is false.
        /// </summary>
        private uint m_IsBusy;
        /// <summary>
        /// Defines the IsBusy property
        /// </summary>
        public bool IsBusy
        {
            // Busy while any caller still holds a count, e.g. 2 after two true sets and 1 after
            // one false set.
            get => m_IsBusy != 0;
            set
            {
                // Extra false sets stop at zero, so an unbalanced release cannot wrap the unsigned
                // counter.
                if (value) m_IsBusy++;
                else if (m_IsBusy > 0) m_IsBusy--;
                OnPropertyChanged(nameof(IsBusy));
                OnPropertyChanged(nameof(IsIdle));

                // Commands whose CanExecute depends on busy state are requeried on every change.
                RaiseCanExecuteAll();
            }
        }

        /// <summary>
        /// Global flag whether ViewModel is currently idle or not.
        /// </summary>
        public bool IsIdle => !IsBusy;

        /// <summary>
        /// Raise PropertyChange event for all public properties.
        /// </summary>
        public virtual void OnPropertyChangedAll()
        {
            // Raises one notification per public instance property, including indexers and IsBusy.
            foreach (var p in GetType().GetAllProperties()) OnPropertyChanged(p.Name);
        }

        /// <summary>
        /// CanExecuteChange event for individual command.
        /// </summary>
        /// <param name="command"></param>
        public virtual void RaiseCanExecute(ICommand command)
        {
            var dispatch = new Action(() =>
            {
                if (command is DelegateCommandBase rc) rc.RaiseCanExecuteChanged();
            });

            // Marshals to the UI dispatcher when a WPF application exists; otherwise, as in tests,
            // runs on the calling thread.
            if (Application.Current != null && Application.Current.Dispatcher != null)
                Application.Current.Dispatcher.Invoke(dispatch);
            else
                dispatch.Invoke();
        }

        /// <summary>
        /// CanExecuteChanged event for all commands.
        /// </summary>
        public virtual void RaiseCanExecuteAll()
        {
            var publicProperties = GetType().GetAllProperties();

            // Covers a null array as well; an empty one just runs no iterations.
            if (publicProperties == null) return;
            foreach (var property in publicProperties)
            {
                // Matches properties declared as ICommand or a derived type; values that are null
                // or not DelegateCommandBase are skipped in RaiseCanExecute.
                if (!property.PropertyType.IsFromType(typeof(ICommand))) continue;
                var command = (ICommand)property.GetValue(this);
                RaiseCanExecute(command);
            }
        }

        /// <summary>
        /// Load data
        /// </summary>
        /// <returns></returns>
        protected virtual Task Load()
        {
            // Returns null rather than a completed Task, so callers must check before awaiting.
            return null;
        }
    }

}
