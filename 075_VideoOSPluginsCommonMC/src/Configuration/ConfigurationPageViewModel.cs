using System;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Plugins.Common.MC.Configuration
{
    /// <summary>
    /// Provides MVVM architecture pattern and MVVM helper classes to work with data collected in a <see cref="ConfigurationPage"/>.
    /// </summary>
    public abstract class ConfigurationPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Used to check if there are any changes that need to be saved in a <see cref="ConfigurationPage"/>.
        /// </summary>
        public abstract bool HasChanges { get; }

        /// <summary>
        /// Internal, so only ConfigurationPage in this assembly subscribes; subclasses report edits
        /// through OnConfigurationChanged.
        /// </summary>
        internal event EventHandler ConfigurationChangedByUser;

        /// <summary>
        /// Used to raise the ConfigurationChangedByUser event.
        /// </summary>
        /// <param name="sender">Object that executed the event.</param>
        /// <param name="e">EventArgs.</param>
        protected void OnConfigurationChanged(object sender, EventArgs e)
        {
            // Only raised while a ConfigurationPage is subscribed; after Close unhooks it, calls
            // here reach no handler.
            ConfigurationChangedByUser?.Invoke(sender, e);
        }

        /// <summary>
        /// Used to save changes when <see cref="HasChanges"/> is true.
        /// </summary>
        /// <returns>true if success, otherwise false.</returns>
        public abstract bool Save();

        /// <summary>
        /// Used to clear property values in the ViewModel.
        /// </summary>
        public abstract void Clear();

        /// <summary>
        /// Used to fill property values in the ViewModel.
        /// </summary>
        public abstract void Fill();

        /// <summary>
        /// Creates an instance of the ConfigurationPageViewModel class.
        /// </summary>
        protected ConfigurationPageViewModel()
        { }

        /// <summary>
        /// Used for auditlog all configurations changes on the page.
        /// </summary>
        protected virtual void AuditLogConfigurationChanges()
        { }
    }
}
