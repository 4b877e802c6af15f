/*
 * Drives the importance-level settings page. The constructor copies the stored configuration into
 * a baseline list of row view models, and Fill copies that baseline into the editable list. Add,
 * edit, remove, reorder and IsEnabled toggles all end up replacing or re-reading that list, so the
 * configuration's ImportanceLevels and the configuration-changed notification stay in step with
 * it. HasChanges compares the editable list with the baseline. Save persists the configuration,
 * writes audit entries measured against the old baseline, then takes a new baseline from what was
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.Common.Infrastructure.Interfaces;
using VideoOS.Plugins.StickyNotes.Common.Presentation.ViewModels;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using VideoOS.Plugins.StickyNotes.MC.Presentation.Interfaces;
using VideoOS.Plugins.StickyNotes.MC.Presentation.Views;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Plugins.StickyNotes.MC.Presentation.ViewModels
{
    public sealed class StickyNotesConfigurationViewModel : ConfigurationPageViewModel,
                                                            IStickyNotesConfigurationViewModel
    {
        #region Private Fields

        private readonly IPluginConfigurationRepository _pluginConfigurationRepository;
        /// <summary>
        /// Taken from the repository in the constructor. Its ImportanceLevels list is rebuilt on
        /// every change, and it is the object Save persists.
        /// </summary>
        private readonly StickyNotesConfiguration _pluginConfiguration;
        private readonly IStickyNotesAuditLogger _auditLogger;

        /// <summary>
        /// Baseline for HasChanges and for the audit diff. It holds separate row objects, so edits
        /// on the page never touch it, and it is replaced only after a save.
        /// </summary>
        private List<ImportanceLevelViewModel> _originalImportanceLevels;
        /// <summary>
        /// Editable rows in priority order. Assign it through ImportanceLevelsSetting rather than
        /// directly, so the configuration is rebuilt.
        /// </summary>
        private List<ImportanceLevelViewModel> _importanceLevels;
        private ImportanceLevelViewModel _selectedImportanceLevel;
        #endregion

        #region Public Properties

        public static string Title => MCStrings.StickyNotesConfigurationTitle;

        public static string AddButtonText => MCStrings.StickyNotesConfigurationAddButtonText;

        public static string EditButtonText => MCStrings.StickyNotesConfigurationEditButtonText;

        public static string RemoveButtonText => MCStrings.StickyNotesConfigurationRemoveButtonText;

        public static string PriorityText => MCStrings.StickyNotesConfigurationPriorityText;

        public static string CategoryHeaderText => MCStrings.StickyNotesConfigurationCategoryHeaderText;

        public static string EnabledColumn => MCStrings.StickyNotesConfigurationCategoryGridEnabledColumnName;

        public static string ColorColumn => MCStrings.StickyNotesConfigurationCategoryGridColorColumnName;

        public static string NameColumn => MCStrings.StickyNotesConfigurationCategoryGridNameColumnName;

        public static string PriorityUpIcon => "/VideoOS.Plugins.StickyNotes.MC;component/Presentation/Resources/Images/PriorityUp.png";

        public static string PriorityDownIcon => "/VideoOS.Plugins.StickyNotes.MC;component/Presentation/Resources/Images/PriorityDown.png";

        /// <summary>
        /// The rows are compared by content and order with the snapshot, so add, remove, reorder
        /// and edit mark the page dirty only when the contents differ from the baseline.
        /// Toggling IsEnabled changes the contents as well.
        /// </summary>
        public override bool HasChanges => !ImportanceLevelsSetting.Select(x => new { x.Id, x.Name, x.Color, x.IsEnabled })
                                                                   .SequenceEqual(_originalImportanceLevels.Select(x => new { x.Id, x.Name, x.Color, x.IsEnabled }));

        public List<ImportanceLevelViewModel> ImportanceLevelsSetting
        {
            get => _importanceLevels;
            set
            {
                _importanceLevels = value;

                // Turns the rows into domain ImportanceLevel objects. A row changed in place is
                // not reflected here until the list is assigned again or the row raises its
                // IsEnabled event.
                _pluginConfiguration.ImportanceLevels = _importanceLevels
                                                            .Select(x => new ImportanceLevel(x.Id, x.Name, x.Color, x.IsEnabled))
                                                            .ToList();

                OnPropertyChanged(nameof(ImportanceLevelsSetting));

                OnConfigurationChanged(this, EventArgs.Empty);
            }
        }

        public ImportanceLevelViewModel SelectedImportanceLevel
        {
            get => _selectedImportanceLevel;
            set
            {
                // The edit, delete and priority flags all depend on the selection, so their
                // notifications are raised here too.
                _selectedImportanceLevel = value;
                OnPropertyChanged(nameof(SelectedImportanceLevel));
                OnPropertyChanged(nameof(CanEdit));
                OnPropertyChanged(nameof(CanDelete));
                OnPropertyChanged(nameof(CanPriorityUp));
                OnPropertyChanged(nameof(CanPriorityDown));
            }
        }

        /// <summary>
        /// Row count is capped at the number of ImportanceColor values. With five colors and five
        /// rows, adding is disabled.
        /// </summary>
        public bool CanAdd => ImportanceLevelsSetting.Count < Enum.GetValues(typeof(ImportanceLevel.ImportanceColor)).Length;

        public bool CanEdit => SelectedImportanceLevel != null;

        /// <summary>
        /// The level with the general id can never be removed.
        /// </summary>
        public bool CanDelete => SelectedImportanceLevel != null && SelectedImportanceLevel?.Id != ImportanceLevel.GeneralImportanceId;

        /// <summary>
        /// Requires index 2 or higher, so the row at index 0 never moves and no row can move above
        /// it. A row at index 2 can move to index 1.
        /// </summary>
        public bool CanPriorityUp => SelectedImportanceLevel != null && ImportanceLevelsSetting.IndexOf(SelectedImportanceLevel) > 1;

        public bool CanPriorityDown
        {
            get
            {
                if (SelectedImportanceLevel == null)
                {
                    return false;
                }

                var index = ImportanceLevelsSetting.IndexOf(SelectedImportanceLevel);
                // Index 0 is fixed and the last row has nowhere to go. With four rows, only
                // indexes 1 and 2 can move down.
                return index > 0 && index < (ImportanceLevelsSetting.Count - 1);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read creates a new command around the matching handler.
        /// </summary>
        public ICommand Add => new DelegateCommand(OnAdd);

        public ICommand Edit => new DelegateCommand(OnEdit);

        public ICommand Remove => new DelegateCommand(OnRemove);

        public ICommand PriorityUp => new DelegateCommand(OnPriorityUp);

        public ICommand PriorityDown => new DelegateCommand(OnPriorityDown);

        #endregion

        public StickyNotesConfigurationViewModel([NotNull] StickyNotesConfiguration configuration,
                                                 [NotNull] IPluginConfigurationRepository configurationRepository,
                                                 [NotNull] IStickyNotesAuditLogger auditLogger)
        {
            _pluginConfigurationRepository = configurationRepository;
            _auditLogger = auditLogger;

            // The configuration argument is not stored; the page works on the object returned by
            // the repository.
            _pluginConfiguration = (StickyNotesConfiguration)_pluginConfigurationRepository.Get();
            // Builds new row objects, so later edits leave the stored values alone.
            _originalImportanceLevels = _pluginConfiguration.ImportanceLevels.Select(x => new ImportanceLevelViewModel(x.Id, x.Name, x.Color, x.IsEnabled)).ToList();
        }

        public override void Clear()
        {
            // nothing to clear
        }

        public override void Fill()
        {
            InitData();
        }

        private void InitData()
        {
            // Copies the baseline again, so each Fill starts from the last saved state. Assigning
            // through the setter also rebuilds the configuration.
            ImportanceLevelsSetting = _originalImportanceLevels.Select(x => new ImportanceLevelViewModel(x.Id, x.Name, x.Color, x.IsEnabled)).ToList();
            ImportanceLevelsSetting.ForEach(x => x.IsLastRow = false);
            // Expects at least one level. Only the final row is flagged as last, and the previous
            // line clears the flag on all others.
            ImportanceLevelsSetting.LastOrDefault().IsLastRow = true;

            // IsEnabled toggles change a row in place and never reassign the list. This event is
            // the only path by which they reach the configuration. The rows are new on every Fill,
            // so each one is subscribed once.
            foreach (var result in _importanceLevels)
            {
                result.IsEnabledHasChanged += OnStickyNotesConfigurationChanged;
            }
        }

        protected override void AuditLogConfigurationChanges()
        {
            // Names of levels whose Id is not in the baseline, which makes them newly created.
            var names = new List<string>();
            var updatedImportanceLevels = new List<string>();
            var deletedImportanceLevels = new List<string>();
            var originalNameList = _originalImportanceLevels.Select(x => x.Name).ToList();
            var newNameList = ImportanceLevelsSetting.Select(x => x.Name).ToList();

            var originalIdList = _originalImportanceLevels.Select(x => x.Id).ToList();
            var newIdList = ImportanceLevelsSetting.Select(x => x.Id).ToList();

            foreach (var importanceLevel in ImportanceLevelsSetting)
            {
                // Rows are matched by Id, so a renamed level is logged as updated rather than as
                // deleted and created.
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
                    names.Add(importanceLevel.Name);
                }
            }

            // Any baseline Id missing from the current rows counts as a deletion.
            foreach (var originalImportanceLevel in _originalImportanceLevels)
            {
                if (!ImportanceLevelsSetting.Any(x => x.Id == originalImportanceLevel.Id))
                {
                    deletedImportanceLevels.Add(originalImportanceLevel.Name);
                }
            }

            if (names.Any())
            {
                _auditLogger.StickyNoteImportanceLevelCreatedAsync(names);
            }

            if (updatedImportanceLevels.Any())
            {
                _auditLogger.StickyNoteImportanceLevelUpdatedAsync(updatedImportanceLevels);
            }

            if (deletedImportanceLevels.Any())
            {
                _auditLogger.StickyNoteImportanceLevelDeletedAsync(deletedImportanceLevels);
            }

            // Compares the Id sequences, so adding or removing a level also logs an order change.
            // For example, [A,B] becoming [A,B,C] is logged with both name lists.
            if (!originalIdList.SequenceEqual(newIdList))
            {
                _auditLogger.StickyNoteImportanceLevelOrderChangedAsync(originalNameList, newNameList);
            }
        }

        private void OnStickyNotesConfigurationChanged(object sender, EventArgs e)
        {
            // Same sync as the list setter, but it keeps the current list, because a toggle
            // changes a row and not the list.
            _pluginConfiguration.ImportanceLevels = _importanceLevels.Select(x => new ImportanceLevel(x.Id, x.Name, x.Color, x.IsEnabled)).ToList();
            OnConfigurationChanged(sender, EventArgs.Empty);
        }

        private void OnAdd(object obj)
        {
            ShowDialog(new StickyNotesConfigurationDialogViewModel(this));
        }

        private void OnEdit(object obj)
        {
            ShowDialog(new StickyNotesConfigurationDialogViewModel(this, SelectedImportanceLevel));
        }

        /// <summary>
        /// Blocks until the dialog closes.
        /// </summary>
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
            // The list is replaced, not changed in place, so that the setter syncs the
            // configuration and HasChanges sees the new contents.
            ImportanceLevelsSetting = ImportanceLevelsSetting.FindAll(x => x.Id != SelectedImportanceLevel.Id);
            // Setting this to null refreshes the edit, delete and move flags.
            SelectedImportanceLevel = null;
            // The removed row may have been the last one, so the new final row is flagged.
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

        /// <summary>
        /// Rebuilds the list with the selected row shifted by one place. Example: [G,A,B] with B
        /// selected and direction -1 removes B to give [G,A], then inserts it at index 1 to give
        /// [G,B,A]. A new list is assigned so the setter runs. Callers rely on the move flags to
        /// keep the target index in range.
        /// </summary>
        private void MoveImportanceLevel(int direction)
        {
            var index = ImportanceLevelsSetting.IndexOf(SelectedImportanceLevel);
            var importanceLevels = new List<ImportanceLevelViewModel>(ImportanceLevelsSetting);
            importanceLevels.Remove(SelectedImportanceLevel);
            importanceLevels.Insert(index + direction, SelectedImportanceLevel);
            ImportanceLevelsSetting = importanceLevels;

            ImportanceLevelsSetting.ForEach(x => x.IsLastRow = false);
            ImportanceLevelsSetting.LastOrDefault().IsLastRow = true;
            OnPropertyChanged(nameof(CanPriorityUp));
            OnPropertyChanged(nameof(CanPriorityDown));
        }

        /// <summary>
        /// Subscribes the new row so its IsEnabled toggles reach the configuration, moves the
        /// last-row flag, and appends by assigning a new list.
        /// </summary>
        public void AddImportanceLevel(ImportanceLevelViewModel viewModel)
        {
            viewModel.IsEnabledHasChanged += OnStickyNotesConfigurationChanged;
            ImportanceLevelsSetting.LastOrDefault().IsLastRow = false;
            viewModel.IsLastRow = true;
            ImportanceLevelsSetting = ImportanceLevelsSetting.Concat(new[] { viewModel }).ToList();
            OnPropertyChanged(nameof(CanAdd));
        }

        public void UpdateImportanceLevel(ImportanceLevelViewModel viewModel)
        {
            // Select is lazy, so rows matched by Id are changed during ToList. They stay the same
            // objects, and only Name and Color are copied; IsEnabled is left as it is.
            var importances = ImportanceLevelsSetting.Select(x =>
                                                             {
                                                                 if (x.Id == viewModel.Id)
                                                                 {
                                                                     x.Name = viewModel.Name;
                                                                     x.Color = viewModel.Color;
                                                                     return x;
                                                                 }

                                                                 return x;
                                                             });
            // Reassigning rebuilds the configuration from the changed rows.
            ImportanceLevelsSetting = importances.ToList();
        }

        /// <summary>
        /// Writes nothing when the rows match the baseline, and returns true either way.
        /// </summary>
        public override bool Save()
        {
            if (HasChanges)
            {
                _pluginConfigurationRepository.Save(_pluginConfiguration);
                // Must run before the baseline is replaced, because it diffs against the old
                // baseline.
                AuditLogConfigurationChanges();
                // Takes a new baseline from the saved configuration, so HasChanges becomes false
                // again.
                _originalImportanceLevels = _pluginConfiguration.ImportanceLevels.Select(x => new ImportanceLevelViewModel(x.Id, x.Name, x.Color, x.IsEnabled)).ToList();
            }

            return true;
        }
    }
}
