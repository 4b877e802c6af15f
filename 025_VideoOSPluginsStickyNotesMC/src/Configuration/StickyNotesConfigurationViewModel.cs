/*
 * Edits the ordered list of sticky note importance levels on a configuration page and writes it
 * back through the plugin configuration repository. The constructor reads the stored configuration
 * and keeps a snapshot of its levels. Fill copies that snapshot into an editable list, so it must
 * run before the list members are read. Add and edit open a dialog that is handed this view model,
 * while remove and reordering swap in a new list. Every list assignment and every enable toggle
 * rewrites the levels inside the loaded configuration object. Save writes that object, audit-logs
 * the differences from the snapshot and then takes a new snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.StickyNotes.Common.AuditLog;
using VideoOS.Plugins.StickyNotes.Common.Configuration;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;
using VideoOS.Utilities.Validation;

namespace VideoOS.Plugins.StickyNotes.MC.Configuration
{
    /// <summary>
    /// Sticky note configuration options.
    /// </summary>
    public sealed class StickyNotesConfigurationViewModel : ConfigurationPageViewModel, IStickyNotesConfigurationViewModel
    {
        private readonly IPluginConfigurationRepository _pluginConfigurationRepository;
        private readonly IStickyNotesAuditLogger _auditLogger;
        /// <summary>
        /// Snapshot of the stored levels, taken in the constructor and again after each save.
        /// HasChanges, Fill and the audit log compare against it, so it holds its own row objects.
        /// </summary>
        private List<ImportanceLevelViewModel> _originalImportanceLevels;
        private List<ImportanceLevelViewModel> _importanceLevels;
        private ImportanceLevelViewModel _selectedImportanceLevel;
        /// <summary>
        /// Configuration object read from the repository. Its ImportanceLevels are rebuilt from the
        /// editable rows on every change, and Save writes this same object back.
        /// </summary>
        private StickyNotesConfiguration _pluginConfiguration;
        public static string Title => MCStrings.StickyNotesConfigurationTitle;
        public static string AddButtonText => MCStrings.StickyNotesConfigurationAddButtonText;
        public static string EditButtonText => MCStrings.StickyNotesConfigurationEditButtonText;
        public static string RemoveButtonText => MCStrings.StickyNotesConfigurationRemoveButtonText;
        public static string PriorityText => MCStrings.StickyNotesConfigurationPriorityText;
        public static string CategoryHeaderText => MCStrings.StickyNotesConfigurationCategoryHeaderText;
        public static string EnabledColumn => MCStrings.StickyNotesConfigurationCategoryGridEnabledColumnName;
        public static string ColorColumn => MCStrings.StickyNotesConfigurationCategoryGridColorColumnName;
        public static string NameColumn => MCStrings.StickyNotesConfigurationCategoryGridNameColumnName;
        public static string PriorityUpIcon => "/VideoOS.Plugins.StickyNotes.MC;component/Resources/PriorityUp.png";
        public static string PriorityDownIcon => "/VideoOS.Plugins.StickyNotes.MC;component/Resources/PriorityDown.png";
        /// <summary>
        /// The rows are compared by content and order with the saved snapshot, so a list swap by
        /// any setter call (remove, move, add, update) or an enable toggle counts as a change only
        /// when the contents differ from it.
        /// </summary>
        public override bool HasChanges => !ImportanceLevelsSetting.Select(x => new { x.Id, x.Name, x.Color, x.IsEnabled })
                                                                   .SequenceEqual(_originalImportanceLevels.Select(x => new { x.Id, x.Name, x.Color, x.IsEnabled }));
        public List<ImportanceLevelViewModel> ImportanceLevelsSetting
        {
            get => _importanceLevels;
            // Each assignment mirrors the rows into the configuration object and raises
            // ConfigurationChanged, so callers build a new list rather than changing the current
            // one in place.
            set
            {
                _importanceLevels = value;
                _pluginConfiguration.ImportanceLevels = _importanceLevels.Select(x => new ImportanceLevel(x.Id, x.Name, x.Color, x.IsEnabled)).ToList();
                OnPropertyChanged(nameof(ImportanceLevelsSetting));
                OnConfigurationChanged(this, EventArgs.Empty);
            }
        }
        public ImportanceLevelViewModel SelectedImportanceLevel
        {
            get => _selectedImportanceLevel;
            set
            {
                _selectedImportanceLevel = value;
                OnPropertyChanged(nameof(SelectedImportanceLevel));
                // The Can flags are computed from the selection, so raising them here keeps the
                // edit, delete and move buttons in step with it.
                OnPropertyChanged(nameof(CanEdit));
                OnPropertyChanged(nameof(CanDelete));
                OnPropertyChanged(nameof(CanPriorityUp));
                OnPropertyChanged(nameof(CanPriorityDown));
            }
        }
        /// <summary>
        /// Allows at most one row per ImportanceColor value: once there are as many rows as the
        /// enum has values, adding is no longer offered.
        /// </summary>
        public bool CanAdd => ImportanceLevelsSetting.Count < Enum.GetValues(typeof(ImportanceLevel.ImportanceColor)).Length;
        public bool CanEdit => SelectedImportanceLevel != null;
        /// <summary>
        /// The row with GeneralImportanceId can be edited but never deleted.
        /// </summary>
        public bool CanDelete => SelectedImportanceLevel != null && SelectedImportanceLevel?.Id != ImportanceLevel.GeneralImportanceId;
        /// <summary>
        /// The first row never moves and nothing moves above it, because index 0 and index 1 both
        /// give false. In [A,B,C] only C can move up.
        /// </summary>
        public bool CanPriorityUp => SelectedImportanceLevel == null ? false : ImportanceLevelsSetting.IndexOf(SelectedImportanceLevel) > 1;
        public bool CanPriorityDown
        {
            get
            {
                if (SelectedImportanceLevel == null)
                {
                    return false;
                }

                var index = ImportanceLevelsSetting.IndexOf(SelectedImportanceLevel);
                // The first row cannot move down either, and the last row has nowhere to go. In
                // [A,B,C] only B qualifies.
                return index > 0 && index < ImportanceLevelsSetting.Count - 1;
            }
        }
        public ICommand Add => new DelegateCommand(OnAdd);
        public ICommand Edit => new DelegateCommand(OnEdit);
        public ICommand Remove => new DelegateCommand(OnRemove);
        public ICommand PriorityUp => new DelegateCommand(OnPriorityUp);
        public ICommand PriorityDown => new DelegateCommand(OnPriorityDown);
        public StickyNotesConfigurationViewModel(StickyNotesConfiguration configuration, IPluginConfigurationRepository configurationRepository, IStickyNotesAuditLogger auditLogger)
        {
            configuration.NullCheck();
            auditLogger.NullCheck();

            _pluginConfigurationRepository = configurationRepository;
            _auditLogger = auditLogger;
            // The stored configuration is read from the repository and cast to the sticky notes
            // type; any other type makes the cast throw InvalidCastException.
            _pluginConfiguration = (StickyNotesConfiguration)_pluginConfigurationRepository.Get();

            _originalImportanceLevels = _pluginConfiguration.ImportanceLevels.Select(x => new ImportanceLevelViewModel(x.Id, x.Name, x.Color, x.IsEnabled)).ToList();
        }

        /// <inheritdoc/>
        public override void Clear()
        {
        }

        /// <inheritdoc/>
        public override void Fill()
        {
            InitData();
        }

        private void InitData()
        {
            // Fresh copies of the snapshot rows are assigned through the property setter, so
            // editing a row never alters the snapshot and the configuration object is rebuilt at
            // once.
            ImportanceLevelsSetting = _originalImportanceLevels.Select(x => new ImportanceLevelViewModel(x.Id, x.Name, x.Color, x.IsEnabled)).ToList();
            ImportanceLevelsSetting.ForEach(x => x.IsLastRow = false);
            // Only the final row carries IsLastRow; this step relies on at least one row being
            // present.
            ImportanceLevelsSetting.LastOrDefault().IsLastRow = true;

            foreach (var importanceLevel in _importanceLevels)
            {
                // Enable toggles change a row in place without going through the list setter, so
                // each row reports them through this event.
                importanceLevel.IsEnabledHasChanged += OnStickyNotesConfigurationChanged;
            }
        }

        /// <summary>
        /// Rows are matched by Id. An Id found only in the new list is logged as created, an Id in
        /// both lists with a different name, color or enabled state is logged as updated, and an Id
        /// found only in the snapshot is logged as deleted, each by name.
        /// </summary>
        protected override void AuditLogConfigurationChanges()
        {
            var createdImportanceLevels = new List<string>();
            var updatedImportanceLevels = new List<string>();
            var deletedImportanceLevels = new List<string>();

            var prevImportanceOrder = _originalImportanceLevels.Select(x => x.Name).ToList();
            var newImportanceOrder = ImportanceLevelsSetting.Select(x => x.Name).ToList();

            var oldIds = _originalImportanceLevels.Select(x => x.Id).ToList();
            var newIds = ImportanceLevelsSetting.Select(x => x.Id).ToList();
            foreach (var importanceLevel in ImportanceLevelsSetting)
            {
                var originalImportanceLevel = _originalImportanceLevels.FirstOrDefault(x => x.Id == importanceLevel.Id);
                if (originalImportanceLevel != null)
                {
                    if (originalImportanceLevel.IsEnabled != importanceLevel.IsEnabled ||
                        originalImportanceLevel.Name != importanceLevel.Name ||
                        originalImportanceLevel.Color != importanceLevel.Color)
                    {
                        updatedImportanceLevels.Add(importanceLevel.Name);
                    }
                }
                else
                {
                    createdImportanceLevels.Add(importanceLevel.Name);
                }
            }
            foreach (var originalImportanceLevel in _originalImportanceLevels)
            {
                if (!ImportanceLevelsSetting.Any(x => x.Id == originalImportanceLevel.Id))
                {
                    deletedImportanceLevels.Add(originalImportanceLevel.Name);
                }
            }

            if (createdImportanceLevels.Any())
            {
                _auditLogger.StickyNoteImportanceLevelCreatedAsync(createdImportanceLevels);
            }
            if (updatedImportanceLevels.Any())
            {
                _auditLogger.StickyNoteImportanceLevelUpdatedAsync(updatedImportanceLevels);
            }
            if (deletedImportanceLevels.Any())
            {
                _auditLogger.StickyNoteImportanceLevelDeletedAsync(deletedImportanceLevels);
            }
            // Order is compared by Id sequence, so any add or delete also counts as a reorder. Ids
            // [1,2,3] becoming either [1,2] or [1,3,2] log the order change with the old and new
            // name lists.
            if (!Enumerable.SequenceEqual(oldIds, newIds))
            {
                _auditLogger.StickyNoteImportanceLevelOrderChangedAsync(prevImportanceOrder, newImportanceOrder);
            }
        }

        private void OnStickyNotesConfigurationChanged(object sender, EventArgs e)
        {
            // Rebuilds the configuration levels from the current rows, as the list setter does,
            // and passes the toggling row on as the sender.
            _pluginConfiguration.ImportanceLevels = _importanceLevels.Select(x => new ImportanceLevel(x.Id, x.Name, x.Color, x.IsEnabled)).ToList();
            OnConfigurationChanged(sender, EventArgs.Empty);
        }

        private void OnAdd(object obj)
        {
            // The dialog receives this view model; the edit variant also receives the selected
            // row.
            ShowDialog(new StickyNotesConfigurationDialogViewModel(this));
        }
        private void OnEdit(object obj)
        {
            ShowDialog(new StickyNotesConfigurationDialogViewModel(this, SelectedImportanceLevel));
        }

        private static void ShowDialog(StickyNotesConfigurationDialogViewModel viewModel)
        {
            var view = new StickyNotesConfigurationDialogControl
            {
                DataContext = viewModel
            };

            view.ShowDialog();
        }

        private void OnRemove(object obj)
        {
            // Filtering by the selected Id builds a new list so that the setter runs. A selection
            // must exist here, which CanDelete reports.
            ImportanceLevelsSetting = ImportanceLevelsSetting.FindAll(x => x.Id != SelectedImportanceLevel.Id);
            SelectedImportanceLevel = null;
            // If the removed row was the last one, the row before it becomes the last row.
            ImportanceLevelsSetting.LastOrDefault().IsLastRow = true;

            OnPropertyChanged(nameof(CanAdd));
        }

        private void OnPriorityUp(object obj)
        {
            MoveImportanceLevel(-1);
        }

        private void OnPriorityDown(object obj)
        {
            MoveImportanceLevel(1);
        }

        private void MoveImportanceLevel(int direction)
        {
            // Worked example: in [A,B,C,D] with C at index 2, moving up removes C to get [A,B,D]
            // and inserts it at 1, giving [A,C,B,D]; moving down inserts it at 3, giving
            // [A,B,D,C]. index + direction must stay within the shortened list, which the Can
            // flags ensure for the rows they allow; otherwise Insert throws.
            var index = ImportanceLevelsSetting.IndexOf(SelectedImportanceLevel);
            var temp = new List<ImportanceLevelViewModel>(ImportanceLevelsSetting);
            temp.Remove(SelectedImportanceLevel);
            temp.Insert(index + direction, SelectedImportanceLevel);

            ImportanceLevelsSetting = temp;
            ImportanceLevelsSetting.ForEach(x => x.IsLastRow = false);
            ImportanceLevelsSetting.LastOrDefault().IsLastRow = true;

            // The selection is the same object at a new index, so its move flags must be raised
            // again.
            OnPropertyChanged(nameof(CanPriorityUp));
            OnPropertyChanged(nameof(CanPriorityDown));
        }

        public void AddImportanceLevel(ImportanceLevelViewModel viewModel)
        {
            // The new row is subscribed before it joins the list so its enable toggles reach the
            // configuration. The current last row must exist for its flag to be cleared.
            viewModel.IsEnabledHasChanged += OnStickyNotesConfigurationChanged;
            ImportanceLevelsSetting.LastOrDefault().IsLastRow = false;
            viewModel.IsLastRow = true;
            // Concat builds a new list, so the setter runs and the configuration gains the row.
            ImportanceLevelsSetting = ImportanceLevelsSetting.Concat(new[] { viewModel }).ToList();
            OnPropertyChanged(nameof(CanAdd));
        }

        public void UpdateImportanceLevel(ImportanceLevelViewModel viewModel)
        {
            // Rows are matched by Id, and ToList below runs the lazy Select once before the setter
            // receives the result.
            IEnumerable < ImportanceLevelViewModel> importanceLevels = ImportanceLevelsSetting.Select(x => 
            {
                if (x.Id == viewModel.Id)
                {
                    // The incoming object replaces the row but keeps its last-row flag, and is
                    // subscribed to IsEnabledHasChanged so enable toggles reach the configuration.
                    var temp = viewModel;
                    temp.IsLastRow = x.IsLastRow;
                    // Unsubscribing first leaves a single handler when the incoming object is
                    // already subscribed, such as the same instance coming back, so one toggle
                    // does not fire twice.
                    temp.IsEnabledHasChanged -= OnStickyNotesConfigurationChanged;
                    temp.IsEnabledHasChanged += OnStickyNotesConfigurationChanged;
                    return temp;
                }
                return x;
            });
            ImportanceLevelsSetting = importanceLevels.ToList();
        }

        public override bool Save()
        {
            // Without changes nothing is written or logged, but the result is still true.
            if (HasChanges)
            {
                _pluginConfigurationRepository.Save(_pluginConfiguration);
                // Audit logging must run before the snapshot is replaced, because it compares the
                // current rows with that snapshot.
                AuditLogConfigurationChanges();
                // The new snapshot is built from what was saved, which makes HasChanges false
                // until the next edit.
                _originalImportanceLevels = _pluginConfiguration.ImportanceLevels.Select(x => new ImportanceLevelViewModel(x.Id, x.Name, x.Color, x.IsEnabled)).ToList();

            }
            return true;
        }
    }
}
