/*
 * Base view model shared by the add and edit dialogs. It holds the editable message and importance
 * level and exposes Confirm and Delete commands to the view. The header and button texts are fixed
 * by the mode at construction. Subclasses override OnConfirm and OnDelete to call the repository,
 * then call these base versions. The base versions set DialogResult to true and close the window
 * passed as the command parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.ViewModels
{
    internal abstract class StickyNoteDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Read once in the constructor, so a permission change while the dialog is open is not
        /// picked up.
        /// </summary>
        private readonly bool _canWrite;
        private readonly DialogMode _dialogMode;

        protected readonly IStickyNoteRepository _manager;
        private readonly IRolePermissionProvider _rolePermissionProvider;
        private string _message;
        private ImportanceLevel _importanceLevel;
        private readonly IEnumerable<ImportanceLevel> _importanceLevels;

        public bool CanWrite => _canWrite;

        /// <summary>
        /// False for an empty or whitespace-only message, or without write permission. The Message
        /// setter raises this property's change so the button state follows typing.
        /// </summary>
        public bool CanSave => _canWrite && !string.IsNullOrWhiteSpace(Message);

        public bool IsEditMode => _dialogMode == DialogMode.Edit;

        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged(nameof(Message));
                OnPropertyChanged(nameof(CanSave));
            }
        }

        public ImportanceLevel ImportanceLevel
        {
            get => _importanceLevel;
            set
            {
                _importanceLevel = value;
                OnPropertyChanged(nameof(ImportanceLevel));
            }
        }

        /// <summary>
        /// Recomputed on every read, giving a new list of only the enabled levels.
        /// </summary>
        public IEnumerable<ImportanceLevel> StickyNoteImportanceLevels =>
            _importanceLevels.Where(x => x.IsEnabled).ToList();

        public string DialogHeader { get; }

        public virtual string LastEditedText { get; protected set; }

        public string ConfirmButtonText { get; }

        /// <summary>
        /// Each read creates a new command instance.
        /// </summary>
        public ICommand Confirm => new DelegateCommand(OnConfirm);
        public ICommand Delete => new DelegateCommand(OnDelete);

        protected StickyNoteDialogViewModel(DialogMode dialogMode,
            IStickyNoteRepository stickyNotesRepository,
            IStickyNotesImportanceLevelProvider importanceLevelProvider,
            IRolePermissionProvider rolePermissionProvider)
        {
            _dialogMode = dialogMode;
            _manager = stickyNotesRepository;
            _importanceLevels = importanceLevelProvider.ImportanceLevels;
            _rolePermissionProvider = rolePermissionProvider;
            ConfirmButtonText = IsEditMode ? SCStrings.NoteDialogSaveButton : SCStrings.AddNoteButton;
            // In add mode the header and the confirm button both use the same AddNoteButton text.
            DialogHeader = IsEditMode ? SCStrings.NoteEditDialogTitle : SCStrings.AddNoteButton;
            _canWrite = _rolePermissionProvider.IsAllowedToWrite(false);
        }

        /// <summary>
        /// Any parameter that is not a Window does nothing. Delete below behaves the same, so the
        /// dialog result alone does not tell confirm from delete.
        /// </summary>
        protected virtual void OnConfirm(object obj)
        {
            Window window = obj as Window;
            if (window != null)
            {
                window.DialogResult = true;
            }

            window?.Close();
        }

        protected virtual void OnDelete(object obj)
        {
            Window window = obj as Window;
            if (window != null)
            {
                window.DialogResult = true;
            }

            window?.Close();
        }

        protected enum DialogMode
        {
            Edit,
            Add
        }
    }
}
