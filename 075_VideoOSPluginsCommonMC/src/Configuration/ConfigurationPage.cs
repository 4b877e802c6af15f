using System;
using System.Drawing;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.UI.Common.WPF.Annotations;
using System.Windows.Controls;

namespace VideoOS.Plugins.Common.MC.Configuration
{
    /// <inheritdoc cref="IConfigurationPage"/>
    public abstract class ConfigurationPage : IConfigurationPage
    {
        /// <summary>
        /// Provides logging.
        /// </summary>
        protected readonly ILoggerProvider _loggerProvider;
        private ConfigurationPageViewModel _pageViewModel;
        private UserControl _pageControl;

        /// <inheritdoc/>
        public abstract string Title { get; }

        /// <inheritdoc/>
        public abstract System.Drawing.Image Icon { get; }

        private ConfigurationPageViewModel PageViewModel
        {
            get
            {
                // Created on first use and wired to forward user edits; after Close the next
                // access builds a new view model.
                if (_pageViewModel == null)
                {
                    _pageViewModel = CreateViewModel();
                    _pageViewModel.ConfigurationChangedByUser += OnConfigurationChangedByUser;
                    if (_pageControl != null)
                    {
                        _pageControl.DataContext = _pageViewModel;
                    }
                }
                return _pageViewModel;
            }
        }

        /// <inheritdoc/>
        public UserControl PageControl
        {
            get
            {
                // The control is created once; its DataContext follows the current view model,
                // including one made after Close drops the previous view model.
                if (_pageControl == null)
                {
                    _pageControl = CreateControl();
                    _pageControl.DataContext = PageViewModel;
                }
                return _pageControl;
            }
        }

        /// <summary>
        /// Override this method to create a <see cref="UserControl"/> that will be used as a <see cref="IConfigurationPage"/> control.
        /// </summary>
        /// <returns>User control to display</returns>
        protected abstract UserControl CreateControl();

        /// <summary>
        /// Override this method to create a <see cref="ConfigurationPageViewModel"/>.
        /// </summary>
        /// <returns>A <see cref="ConfigurationPageViewModel"/> instance</returns>
        protected abstract ConfigurationPageViewModel CreateViewModel();

        /// <inheritdoc/>
        public event EventHandler ConfigurationChangedByUser;

        /// <summary>
        /// Creates an instance of the ConfigurationPage class.
        /// </summary>
        public ConfigurationPage([NotNull] ILoggerProvider loggerProvider)
        {
            _loggerProvider = loggerProvider;
        }

        /// <inheritdoc/>
        public bool Save()
        {
            // Goes through PageViewModel, so a save after Close works on a newly created view
            // model.
            return PageViewModel.Save();
        }

        /// <inheritdoc/>
        public void Close()
        {
            // Unhooks the handler so a dropped view model no longer raises this page's event.
            if (_pageViewModel == null) return;

            _pageViewModel.ConfigurationChangedByUser -= OnConfigurationChangedByUser;
            _pageViewModel = null;
        }

        /// <inheritdoc/>
        public void Clear()
        {
            // Goes through PageViewModel, so a view model is created if none exists yet or if
            // Close has run.
            PageViewModel.Clear();
        }

        /// <inheritdoc/>
        public void FillPageControl()
        {
            // Like Clear, this creates a view model through PageViewModel when none exists.
            PageViewModel.Fill();
        }

        /// <summary>
        /// Used to raise ConfigurationChangedByUser event.
        /// </summary>
        /// <param name="sender">Object that executed the event.</param>
        /// <param name="e">EventArgs.</param>
        private void OnConfigurationChangedByUser(object sender, EventArgs e)
        {
            // The view model's sender is passed on as is, so handlers see the view model and not
            // this page.
            ConfigurationChangedByUser?.Invoke(sender, e);
        }
    }
}
