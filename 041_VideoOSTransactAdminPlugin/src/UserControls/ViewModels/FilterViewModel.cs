using System;
using VideoOS.Transact.AdminPlugin.UserControls.HexEditor;
using VideoOS.Transact.Common.Configuration;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Transact.AdminPlugin.UserControls.ViewModels
{
    /// <summary>
    /// Represents the state of a filter while it is edited by the user in the user interface.
    /// </summary>
    internal class FilterViewModel : ViewModelBase
    {
        private string _filterText;
        private string _substitution;
        private FilterAction _action;
        private readonly ParseConfigurationViewModel _parent;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModel" /> class.
        /// </summary>
        public FilterViewModel(ParseConfigurationViewModel parentModel, string filterText, FilterAction action, string substitution, System.Text.Encoding encoding)
        {
            // With an encoding the texts are converted from hex-edit form; without one they are
            // taken as given.
            if (encoding != null)
            {
                _filterText = TransactFilter.FromHexEditString(filterText, encoding);
                _substitution = TransactFilter.FromHexEditString(substitution, encoding);
            }
            else
            {
                _filterText = filterText;
                _substitution = substitution;
            }
            _action = action;
            _parent = parentModel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModel"/> class.
        /// </summary>
        public FilterViewModel(ParseConfigurationViewModel parentModel)
        {
            // A filter added through the grid starts as a substitution with null text and
            // substitution, which IsContentValid later rejects until text is entered.
            _action = FilterAction.Substitution;

            _parent = parentModel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModel"/> class.
        /// </summary>
        /// <param name="filter">Reference to the <see cref="TransactFilter"/>
        /// that this viewmodel will tranlsate to and from.</param>
        /// <param name="parentModel">Reference to the parent view model.</param>
        public FilterViewModel(ParseConfigurationViewModel parentModel, TransactFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            _filterText = filter.FilterText;
            _action = filter.Action;
            _substitution = filter.Substitution;
            _parent = parentModel;
        }

        /// <summary>
        /// Gets or sets the text of the filter.
        /// </summary>
        public string FilterText
        {
            get { return _filterText; }
            set { SetProperty(ref _filterText, value, nameof(FilterText)); }
        }

        /// <summary>
        /// Gets or sets the text that this filter should produce instead of the filtered text.
        /// </summary>
        public string Substitution
        {
            get { return _substitution; }
            set { SetProperty(ref _substitution, value, nameof(Substitution)); }
        }

        /// <summary>
        /// Gets or sets the filter action.
        /// </summary>
        public FilterAction Action
        {
            get { return _action; }
            set
            {
                SetProperty(ref _action, value, nameof(Action));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this filter has been configured to be the new line filter.
        /// </summary>
        public bool IsNewLineFilter { get { return Action == FilterAction.NewLine; }}

        /// <summary>
        /// Gets a reference to the parent view model.
        /// </summary>
        public ParseConfigurationViewModel Parent { get { return _parent; } }

        /// <summary>
        /// Converts this filter from its state in a user interface (i.e. fully escaped strings) to a state suitable for display in a hex editor view.
        /// </summary>
        /// <param name="encoding">The text encoding.</param>
        /// <returns>A filter for a hex editor control.</returns>
        public HexEditFilter ToHexEditFilter(System.Text.Encoding encoding)
        {
            // Only a substitution filter carries a substitution to the hex editor; null there
            // marks every other action, matching HexEditFilter.IsSubstitution.
            string hexEditorSubstitution = _action == FilterAction.Substitution ? TransactFilter.ToHexEditString(_substitution, encoding) : null;
            bool hexEditorIsNewline = _action == FilterAction.NewLine;

            // The filter text is converted with the same encoding as the substitution so both line
            // up byte for byte.
            return new HexEditFilter(TransactFilter.ToHexEditString(_filterText, encoding), hexEditorSubstitution, hexEditorIsNewline);
        }

        /// <summary>
        /// Creates a <see cref="TransactFilter"/> instance from this viewmodel.
        /// </summary>
        /// <returns>A transact filter from this viewmodel.</returns>
        public TransactFilter ToFilter()
        {
            // The substitution is passed whatever the action is, so a value entered before
            // switching action is kept.
            return new TransactFilter(FilterText, Action, Substitution);
        }
    }
}
