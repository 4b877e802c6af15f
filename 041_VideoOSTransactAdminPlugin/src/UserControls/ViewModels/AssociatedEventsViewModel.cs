using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Transact.AdminPlugin.UserControls.ViewModels
{
    /// <summary>
    /// Contains the predicted events of the transaction definition.
    /// The predicted events are transferred to the transaction source so that a corresponding formatted alarm
    /// can be sent to the Eventserver.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Ignore high class coupling because in this model the only thing we use is LINQ and the like.")]
    internal class AssociatedEventsViewModel : ViewModelBase
    {
        private readonly Guid _transactionDefinitionId;
        private readonly ITransactDefinitionItemManager _transactDefinitionItemManager;
        private readonly BindingList<EventRuleViewModel> _eventRuleViews;
        private string _errorText;

        /// <summary>
        /// Occurs when the configuration is changed by the user through the user interface.
        /// </summary>
        public event EventHandler<EventArgs> ConfigurationChangedByUser;

        /// <summary>
        /// Initializes a new instance of the <see cref="AssociatedEventsViewModel"/> class.
        /// </summary>
        /// <param name="transactionDefinitionId">The id of the transaction definition that this instance will handle event rules for.</param>
        /// <param name="initialRules">The initial event rules of this instance.</param>
        /// <param name="transactDefinitionItemManager">The transact definition item manager to use to check against duplicates in other definitions.</param>
        public AssociatedEventsViewModel(Guid transactionDefinitionId, IEnumerable<EventRule> initialRules, ITransactDefinitionItemManager transactDefinitionItemManager)
        {
            _transactionDefinitionId = transactionDefinitionId;
            _transactDefinitionItemManager = transactDefinitionItemManager;
            // A null rule sequence yields an empty list instead of an exception, and each rule is
            // wrapped once so the views and EventRules share the same rule objects.
            var initialViews = (initialRules ?? Enumerable.Empty<EventRule>()).Select(er => new EventRuleViewModel(er)).ToList();
            _eventRuleViews = new BindingList<EventRuleViewModel>(initialViews);
            // Any add, remove or reset of the list is reported as a user change, including edits
            // made through AddEventRuleCommand and DeleteEventRuleCommand.
            _eventRuleViews.ListChanged += EventRuleViewsOnListChanged;
        }

        /// <summary>
        /// Gets a collection view of the event rules in this instance.
        /// </summary>
        public BindingList<EventRuleViewModel> EventRuleViews
        {
            get { return _eventRuleViews; }
        }

        /// <summary>
        /// Gets an enumerable view of the event rules in tis instance.
        /// </summary>
        public IEnumerable<EventRule> EventRules
        {
            get
            {
                // Evaluated lazily on each enumeration, so it always reflects the current list
                // contents.
                return _eventRuleViews.Select(view => view.Rule);
            }
        }

        /// <summary>
        /// The text for the error label in the user interface.
        /// </summary>
        public string ErrorText
        {
            get { return _errorText; }
            set { SetProperty(ref _errorText, value, nameof(ErrorText)); }
        }

        /// <summary>
        /// Gets the command to execute to add a new event rule.
        /// </summary>
        public ICommand AddEventRuleCommand
        {
            get
            {
                // A new command object is returned on every get, so bindings receive a fresh
                // instance each time.
                return new DelegateCommand(_ => AddNewEvent());
            }
        }

        /// <summary>
        /// Gets the command to execute to delete the selected event rule.
        /// </summary>
        public ICommand DeleteEventRuleCommand
        {
            get
            {
                // The command can run only when a selected event is passed as parameter.
                return new DelegateCommand(DeleteEvent, selectedEvent => selectedEvent != null);
            }
        }

        /// <summary>
        /// Performs validation of contents in this instance and provides a user-readable message if something is wrong.
        /// </summary>
        /// <returns>True if the contents of this instance are valid, false otherwise.</returns>
        public bool IsContentValid()
        {
            // The message is cleared first so a valid result leaves no stale error shown.
            ErrorText = string.Empty;

            // The checks run in order and stop at the first failure, so only one message is shown
            // at a time; a blank name is reported before an empty pattern.
            if (EventRules.Any(er => string.IsNullOrWhiteSpace(er.Name)))
            {
                ErrorText = Strings.AssociatedEventsViewModel_EventNameEmptyError;
                return false;
            }

            // Unlike the name, a pattern of only whitespace is accepted here.
            if (EventRules.Any(er => string.IsNullOrEmpty(er.Pattern)))
            {
                ErrorText = Strings.AssociatedEventsViewModel_MatchPatternEmptyError;
                return false;
            }

            // Validate that the event names are unique.
            if (EventRules.Select(er => er.Name).Distinct().Count() != EventRules.Count())
            {
                ErrorText = Strings.AssociatedEventsViewModel_EventNameNotUniqueError; 
                return false;
            }

            // Names are checked against other definitions only after local uniqueness passes; this
            // definition's own id is passed so its rules are not counted against themselves.
            var duplicatedNames = _transactDefinitionItemManager.FindDuplicatedEventNamesInOtherDefinitions(_transactionDefinitionId, EventRules.Select(er => er.Name));
            if (duplicatedNames.Count != 0)
            {
                var duplicatedNamesString = string.Join(", ", duplicatedNames);
                // For example duplicates "A" and "B" are shown as "A, B" inside the localized
                // message.
                ErrorText = string.Format(CultureInfo.CurrentCulture, Strings.AssociatedEventsViewModel_EventNameUsedInOtherDefinitionError, duplicatedNamesString); 
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the specified event from the underlying binding list on which the user interface is also building.
        /// </summary>
        /// <param name="selectedEventView">The selected event to be deleted.</param>
        private void DeleteEvent(object selectedEventView)
        {
            var view = selectedEventView as EventRuleViewModel;
            // A parameter that is not an EventRuleViewModel becomes null, and removing null leaves
            // the list unchanged.
            EventRuleViews.Remove(view);
        }

        /// <summary>
        /// Creates a new event and puts it in the underlying binding list on which the user interface is also building.
        /// </summary>
        private void AddNewEvent()
        {
            EventRuleViews.Add(new EventRuleViewModel(new EventRule()));
        }

        /// <summary>
        /// Indicates that the configuration of this instance has changed because of a user change through the user interface.
        /// </summary>
        protected virtual void OnConfigurationChangedByUser()
        {
            var handler = ConfigurationChangedByUser;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// When the underlying event rule view on which the user interface binds changes, this handler is invoked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="listChangedEventArgs">Event args.</param>
        private void EventRuleViewsOnListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
        {
            OnConfigurationChangedByUser();
        }
    }
}
