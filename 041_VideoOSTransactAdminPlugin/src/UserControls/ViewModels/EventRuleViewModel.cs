using System;
using VideoOS.Transact.Common.Configuration;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Transact.AdminPlugin.UserControls.ViewModels
{
    /// <summary>
    /// Represents a view model for an event rule used by the associated events view.
    /// </summary>
    internal class EventRuleViewModel : ViewModelBase
    {
        private readonly EventRule _eventRule;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventRuleViewModel"/> class.
        /// </summary>
        /// <param name="eventRule">The event rule to represent.</param>
        public EventRuleViewModel(EventRule eventRule)
        {
            // A wrapper without a rule would fail on every property access, so construction
            // rejects null.
            if (eventRule == null)
            {
                throw new ArgumentNullException(nameof(eventRule));
            }

            _eventRule = eventRule;
        }

        /// <summary>
        /// Gets or sets the name of the event rule.
        /// </summary>
        public string Name
        {
            get { return _eventRule.Name; }
            // Edits write straight through to the wrapped rule, so the rule owned by the caller
            // changes immediately without a separate save step.
            set { SetProperty(() => _eventRule.Name, newValue => _eventRule.Name = newValue, value, nameof(Name)); }
        }

        /// <summary>
        /// Gets or sets the match type of the event rule.
        /// </summary>
        public MatchType PatternType
        {
            get { return _eventRule.PatternType; }
            set { SetProperty(() => _eventRule.PatternType, newValue => _eventRule.PatternType = newValue, value, nameof(PatternType)); }
        }

        /// <summary>
        /// Gets or sets the pattern of the event rule.
        /// </summary>
        public string Pattern
        {
            get { return _eventRule.Pattern; }
            set { SetProperty(() => _eventRule.Pattern, newValue => _eventRule.Pattern = newValue, value, nameof(Pattern)); }
        }

        /// <summary>
        /// Gets the referenced event rule. 
        /// </summary>
        public EventRule Rule
        {
            get { return _eventRule; }
        }
    }
}
