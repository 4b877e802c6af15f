/*
 * Holds the installed component names listed in the installation summary, in an
 * ObservableCollection so a bound view sees components added after construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public class InstallationSummaryControlViewModel : ViewModelBase
    {
        private readonly ObservableCollection<string> _components = new ObservableCollection<string>();

        public ObservableCollection<string> Components
        {
            get
            {
                return _components;
            }
        }

        public InstallationSummaryControlViewModel()
        {
        }

        public InstallationSummaryControlViewModel(IEnumerable<string> components)
        {
            AddComponents(components);
        }

        /// <summary>
        /// Appends in enumeration order, keeping existing entries and duplicates; a null sequence
        /// throws before anything is added.
        /// </summary>
        public void AddComponents(IEnumerable<string> components)
        {
            if (components == null)
            {
                throw new ArgumentNullException("components");
            }
            foreach (var component in components)
            {
                _components.Add(component);
            }
        }
    }
}
