/*
 * Backs a dialog that adds or edits one importance level. The public constructors choose add or
 * edit mode and seed the id, name, color and enabled flag, either fresh or copied from an existing
 * level. UsedColors reads the parent view model's levels so the color picker can disable colors
 * other levels already hold. Save builds a new level and hands it to the parent's add or update
 * method, then closes the window passed as the command parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using VideoOS.Plugins.StickyNotes.Common;
using VideoOS.Plugins.StickyNotes.Common.Configuration;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Plugins.StickyNotes.MC.Configuration
{
    public sealed class StickyNotesConfigurationDialogViewModel : ViewModelBase, IStickyNotesConfigurationDialogViewModel
    {
        private readonly bool _isAdd = true;

        private readonly IStickyNotesConfigurationViewModel _configurationViewModel;

        private Guid _id;
        private bool _isEnabled;
        private string _name;
        private ImportanceLevel.ImportanceColor? _color;

        public string SaveButtonText => _isAdd ? MCStrings.StickyNotesConfigurationDialogAddSaveButtonText : MCStrings.StickyNotesConfigurationDialogEditSaveButtonText;

        public static string CancelButtonText => MCStrings.StickyNotesConfigurationDialogCancelButtonText;

        public string DialogTitle => _isAdd ? MCStrings.StickyNotesConfigurationDialogAddTitle : MCStrings.StickyNotesConfigurationDialogEditTitle;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(CanSave));
            }
        }

        public ImportanceLevel.ImportanceColor? Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
                OnPropertyChanged(nameof(Color));
                OnPropertyChanged(nameof(CanSave));
            }
        }

        public static IEnumerable<ImportanceLevel.ImportanceColor> ImportanceColorValues => Enum.GetValues(typeof(ImportanceLevel.ImportanceColor)).Cast<ImportanceLevel.ImportanceColor>();

        /// <summary>
        /// A save needs a non-empty name and a chosen color; OnSave relies on this because it reads
        /// Color.Value.
        /// </summary>
        public bool CanSave => Name.Length > 0 && Color.HasValue;

        /// <summary>
        /// Skipping entries with this dialog's id keeps the level's own color selectable when
        /// editing; in add mode the id is a new Guid, so every existing color counts as used.
        /// </summary>
        public IEnumerable<ImportanceLevel.ImportanceColor> UsedColors => _configurationViewModel.ImportanceLevelsSetting.
            Where(x => x.Id != _id).
            Select(x => x.Color);

        public ICommand Save => new DelegateCommand(OnSave);

        public ICommand Close => new DelegateCommand(OnClose);

        /// <summary>
        /// Add mode: a fresh Guid, an empty name, no color, and the level starts enabled.
        /// </summary>
        public StickyNotesConfigurationDialogViewModel(IStickyNotesConfigurationViewModel configurationViewModel) : this(configurationViewModel, true, Guid.NewGuid(), string.Empty, null, true) { }

        /// <summary>
        /// Edit mode keeps the existing level's id so the update targets that level.
        /// </summary>
        public StickyNotesConfigurationDialogViewModel(IStickyNotesConfigurationViewModel configurationViewModel, ImportanceLevelViewModel viewModel) : this(configurationViewModel, false, viewModel.Id, viewModel.Name, viewModel.Color, viewModel.IsEnabled) { }

        private StickyNotesConfigurationDialogViewModel(IStickyNotesConfigurationViewModel configurationViewModel, bool isAdd, Guid id, string name, ImportanceLevel.ImportanceColor? color, bool isEnabled)
        {
            _isAdd = isAdd;
            _id = id;
            _name = name;
            _color = color;
            _isEnabled = isEnabled;
            _configurationViewModel = configurationViewModel;
        }

        private void OnSave(object obj)
        {
            // The enabled flag is not editable here; it is carried through unchanged from
            // construction.
            var importanceLevel = new ImportanceLevelViewModel(_id, Name, Color.Value, _isEnabled);

            if(_isAdd)
                _configurationViewModel.AddImportanceLevel(importanceLevel);
            else
                _configurationViewModel.UpdateImportanceLevel(importanceLevel);

            (obj as Window)?.Close();
        }

        /// <summary>
        /// Cancel path: closes the window without touching the parent's levels.
        /// </summary>
        private void OnClose(object obj)
        {
            (obj as Window)?.Close();
        }
    }
}
