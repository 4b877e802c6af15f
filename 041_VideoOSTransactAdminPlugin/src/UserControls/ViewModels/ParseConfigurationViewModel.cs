using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;
using VideoOS.Transact.AdminPlugin.UserControls.HexEditor;

namespace VideoOS.Transact.AdminPlugin.UserControls.ViewModels
{
    /// <summary>
    /// ViewModel that holds the visible state of the Parse Configuration-tab.
    /// </summary>
    internal class ParseConfigurationViewModel : ViewModelBase
    {
        public event EventHandler OnOmitRemainingControlCharacters;

        private TransactDefinitionItem _transactDefinitionItem;

        private string _name;

        private readonly BindingList<FilterViewModel> _filters = new BindingList<FilterViewModel>();

        /// <summary>
        /// Starting with an empty handler lets FilterChanged raise the event without a null check.
        /// </summary>
        public event EventHandler FiltersChangedEvent = (c,e) => { };

        private FilterViewModel _currentFilter;
        private readonly ITransactDefinitionItemManager _transactDefinitionItemManager;
        private readonly ITransactSourceItemManager _sourceItemManager;
        private System.Text.Encoding _encoding;

        private readonly ObservableCollection<System.Text.Encoding> _encodings = new ObservableCollection<System.Text.Encoding>();

        private MatchType _matchType;
        private string _startPattern;
        private string _stopPattern;
        private string _errorText;
        private bool _isCollectingData;
        private bool _loadingSettingsFromItem;
        private bool _omitRemainingControlCharacters;


        /// <summary>
        /// Initializes a new instance of the <see cref="ParseConfigurationViewModel"/> class.
        /// </summary>
        public ParseConfigurationViewModel(ITransactDefinitionItemManager transactDefinitionItemManager, ITransactSourceItemManager sourceItemManager)
        {
            _transactDefinitionItemManager = transactDefinitionItemManager;
            _sourceItemManager = sourceItemManager;
            // Encodings are filled before any item is loaded so a stored encoding can be matched
            // in the list.
            PopulateEncodings();

            _filters.AllowNew = true;
            // New grid rows get this instance as parent; without it the binding list could not
            // create a FilterViewModel, which has no parameterless constructor.
            _filters.AddingNew += (sender, e) => e.NewObject = new FilterViewModel(this);
            _filters.ListChanged += FiltersListChanged;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has dependent sources.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has dependent sources; otherwise, <c>false</c>.
        /// </value>
        public bool HasDependentSources
        {
            get
            {
                if (_transactDefinitionItem == null || _sourceItemManager == null)
                {
                    return false;
                }

                // Only enabled sources that point at this definition count; disabled ones do not
                // block changes.
                return _sourceItemManager.GetItems().Cast<TransactSourceItem>()
                    .Any(source =>
                        source.TransactDefinitionId == _transactDefinitionItem.FQID.ObjectId
                        && source.Enabled);
            }
        }

        /// <summary>
        /// Gets or sets the transact definition item.
        /// </summary>
        /// <value>
        /// The transact definition item.
        /// </value>
        public TransactDefinitionItem TransactDefinitionItem
        {
            get
            {
                // Reading the item first copies the pending UI state into it, so callers always
                // receive current values and a getter call has side effects.
                StoreSettingsToItem();
                return _transactDefinitionItem;
            }
            set
            {
                _transactDefinitionItem = value;
                // Loading runs the property setters, which validate and raise change events;
                // HasDependentSources is refreshed afterwards because it depends on the new item.
                LoadSettingsFromItem();
                OnPropertyChanged(nameof(HasDependentSources));
            }
        }



        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get { return _name; }
            set
            {
                // Setting the name also reruns validation, so ErrorText can change on every
                // keystroke.
                SetProperty(ref _name, value, nameof(Name));
                FilterChanged();
                ValidateName();
            }
        }

        /// <summary>
        /// Gets the filters.
        /// </summary>
        /// <value>
        /// The filters.
        /// </value>
        public BindingList<FilterViewModel> Filters
        {
            get { return _filters; }
        }

        /// <summary>
        /// Gets or sets the Current filter.
        /// </summary>
        /// <value>
        /// The current filter.
        /// </value>
        public FilterViewModel CurrentFilter
        {
            get { return _currentFilter; }
            set { SetProperty(ref _currentFilter, value, nameof(CurrentFilter)); }
        }

        /// <summary>
        /// Gets or sets the current encoding.
        /// </summary>
        /// <value>
        /// The encoding.
        /// </value>
        public System.Text.Encoding Encoding
        {
            get { return _encoding; }
            set
            {
                SetProperty(ref _encoding, value, nameof(Encoding));
                FilterChanged();
            }
        }

        /// <summary>
        /// Gets a collection of all available encodings.
        /// </summary>
        /// <value>
        /// Collection of encodings.
        /// </value>
        public ObservableCollection<System.Text.Encoding> Encodings
        {
            get { return _encodings; }
        }

        /// <summary>
        /// Gets the match types.
        /// </summary>
        /// <value>
        /// The match types.
        /// </value>
        public static Dictionary<string, MatchType> MatchTypes
        {
            get
            {
                // A new dictionary is built per call, and the localized option text is the key, so
                // two identical translations would throw on construction.
                return new Dictionary<string, MatchType>
                {
                    {Strings.MatchType_ExactMatchOption, MatchType.ExactMatch },
                    {Strings.MatchType_WildcardsOption, MatchType.Wildcards},
                    {Strings.MatchType_RegexOption, MatchType.RegularExpression},
                };
            }
        }

        /// <summary>
        /// Gets or sets the match type.
        /// </summary>
        /// <value>
        /// The match type.
        /// </value>
        public MatchType MatchType
        {
            get { return _matchType; }
            set
            {
                SetProperty(ref _matchType, value, nameof(MatchType));
                FilterChanged();
            }
        }

        /// <summary>
        /// Gets or sets the start pattern.
        /// </summary>
        /// <value>
        /// The start pattern.
        /// </value>
        public string StartPattern
        {
            get { return _startPattern; }
            set
            {
                SetProperty(ref _startPattern, value, nameof(StartPattern));
                FilterChanged();
                ValidateStartPattern();
            }
        }

        /// <summary>
        /// Gets or sets the stop pattern.
        /// </summary>
        /// <value>
        /// The stop pattern.
        /// </value>
        public string StopPattern
        {
            get { return _stopPattern; }
            set
            {
                SetProperty(ref _stopPattern, value, nameof(StopPattern));
                FilterChanged();
            }
        }

        /// <summary>
        /// Gets or sets the error text.
        /// </summary>
        /// <value>
        /// The error text.
        /// </value>
        public string ErrorText
        {
            get { return _errorText; }
            set { SetProperty(ref _errorText, value, nameof(ErrorText)); }
        }

        /// <summary>
        /// If enabled the remaining control characters will not be shown to the user (i.e. they
        /// are discarded).
        /// </summary>
        public bool OmitRemainingControlCharacters
        {
            get { return _omitRemainingControlCharacters; }
            set
            {
                SetProperty(ref _omitRemainingControlCharacters, value, nameof(OmitRemainingControlCharacters));
                // Subscribers are notified on every set, even when the value did not change,
                // including during loading.
                if (OnOmitRemainingControlCharacters != null)
                {
                    OnOmitRemainingControlCharacters.Invoke(this, new EventArgs());
                }
            }
        }


        /// <summary>
        /// Returns a value indicating whether this instance is currently collecting data from a transaction source tester.
        /// </summary>
        /// <remarks>This is used by the user interface to adapt to the current state of this view model.</remarks>
        public bool IsCollectingData
        {
            get { return _isCollectingData; }
            set { SetProperty(ref _isCollectingData, value, nameof(IsCollectingData)); }
        }

        /// <summary>
        /// Raises the <see cref="FiltersChangedEvent"/> when a filter changes.
        /// </summary>
        public void FilterChanged()
        {
            FiltersChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Selects the filter.
        /// </summary>
        /// <param name="filterText">The unescaped filter text.</param>
        public void SelectFilter(string filterText)
        {
            // The first filter with equal text wins; with no match the current selection is kept.
            var filterViewModel = _filters.FirstOrDefault(f => f.FilterText == filterText);
            if (filterViewModel != null)
            {
                CurrentFilter = filterViewModel;
            }
        }

        /// <summary>
        /// Determines whether the content of this instance is currently valid.
        /// </summary>
        /// <returns>True if the content is valid, otherwise false.</returns>
        public bool IsContentValid()
        {
            // Order matters: name, start pattern, presence of a new line filter, empty filter
            // text, then duplicate text; the first failure sets the message and stops.
            ErrorText = String.Empty;
            if (!ValidateName())
            {
                return false;
            }

            if (!ValidateStartPattern())
            {
                return false;
            }

            if (!Filters.Any(f => f.IsNewLineFilter))
            {
                ErrorText = Strings.ParseConfigurationView_MissingNewLineFilter;
                return false;
            }

            if (Filters.Any(f => string.IsNullOrEmpty(f.FilterText)))
            {
                ErrorText = Strings.ParseConfigurationView_ErrorFilterEmpty;
                return false;
            }

            // Duplicates are detected by comparing the distinct count with the total; for example
            // texts "0D","0A","0D" give 2 against 3.
            if (Filters.Select(f => f.FilterText).Distinct().Count() < Filters.Count)
            {
                ErrorText = Strings.ParseConfigurationView_ErrorFilterExists;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the start pattern and shows a user readable error message if anything is wrong.
        /// </summary>
        /// <returns>True if the start pattern is valid, false otherwise.</returns>
        private bool ValidateStartPattern()
        {
            if (string.IsNullOrEmpty(StartPattern))
            {
                ErrorText = Strings.ParseConfigurationView_ErrorStartPatternEmpty;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the item name and shows a user readable error message if anything is wrong.
        /// </summary>
        /// <returns>True if the item name is valid, false otherwise.</returns>
        private bool ValidateName()
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                ErrorText = Strings.ParseConfigurationView_ErrorNameEmpty;
                return false;
            }

            // Names up to 256 characters pass; 257 fails.
            if (Name.Length > 256)
            {
                // 256 is the maximum length of an item name.
                ErrorText = Strings.ItemNameMaxLengthExceeded;
                return false;
            }

            // A new definition must not reuse any existing name, while an existing one is checked
            // excluding its own id so keeping its name is allowed.
            if (_transactDefinitionItem == null && !_transactDefinitionItemManager.IsNameUnique(Name))
            {
                ErrorText = Strings.ParseConfigurationView_ErrorNameNotUnique;
                return false;
            }

            if (_transactDefinitionItem != null && !_transactDefinitionItemManager.IsNewNameUnique(Name, _transactDefinitionItem.FQID.ObjectId))
            {
                ErrorText = Strings.ParseConfigurationView_ErrorNameNotUnique;
                return false;
            }

            return true;
        }

        private void PopulateEncodings()
        {
            // Each code page is resolved to a full Encoding and the list is sorted by display
            // name.
            foreach (var encoding in System.Text.Encoding.GetEncodings().Select(ei => System.Text.Encoding.GetEncoding(ei.CodePage)).OrderBy(e => e.EncodingName))
            {
                _encodings.Add(encoding);
            }
        }

        /// <summary>
        /// Set item settings to the underlying business logic entity. This is needed since the last changes
        /// in the user interface may not have been submitted yet until the user navigates away.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Ignore high class coupling because in this model the only thing we use is LINQ and the like.")]
        public void StoreSettingsToItem()
        {
            // Skipped while loading so the setters invoked by LoadSettingsFromItem do not write
            // half-loaded values back into the item.
            if (_loadingSettingsFromItem || _transactDefinitionItem == null)
            {
                return;
            }

            _transactDefinitionItem.Name = Name;
            _transactDefinitionItem.OmitRemainingControlCharacters = OmitRemainingControlCharacters;
            _transactDefinitionItem.Encoding = Encoding;
            _transactDefinitionItem.StartPattern = StartPattern;
            _transactDefinitionItem.StopPattern = StopPattern;
            _transactDefinitionItem.MatchType = MatchType;

            // Filters are converted from the view models at store time.
            _transactDefinitionItem.Filters = Filters.Select(f => f.ToFilter());
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Ignore high class coupling because in this model the only thing we use is LINQ and the like.")]
        private void LoadSettingsFromItem()
        {
            if (_transactDefinitionItem == null)
            {
                return;
            }

            // This flag must be set before the setters run and cleared only at the end, or
            // StoreSettingsToItem would copy partial state.
            _loadingSettingsFromItem = true;
            Name = _transactDefinitionItem.Name;
            Encoding = _transactDefinitionItem.Encoding;
            StartPattern = _transactDefinitionItem.StartPattern;
            StopPattern = _transactDefinitionItem.StopPattern;
            MatchType = _transactDefinitionItem.MatchType;
            OmitRemainingControlCharacters = _transactDefinitionItem.OmitRemainingControlCharacters;

            // Clearing first prevents filters from a previously loaded item from remaining.
            _filters.Clear();
            _transactDefinitionItem.Filters.ForEach(f => _filters.Add(new FilterViewModel(this, f)));

            // Raised once after all fields and filters are in place so listeners see a consistent
            // state.
            FilterChanged();
            _loadingSettingsFromItem = false;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void FiltersListChanged(object sender, ListChangedEventArgs e)
        {
            // Additions and resets are not forwarded here; new rows start empty, and edits to them
            // arrive as ItemChanged.
            if ((e.ListChangedType == ListChangedType.ItemDeleted) || (e.ListChangedType == ListChangedType.ItemChanged))
            {
                FiltersChangedEvent(sender, EventArgs.Empty);
            }
        }
    }
}
