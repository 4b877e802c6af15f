/*
 * Opens the sticky note dialog for a device, in either add or edit mode. ShowDialog asks the
 * repository for the device's note: if none exists it uses the add view model, otherwise the edit
 * view model. ShowEditDialog can also be called directly with a known note. Both paths end in
 * Show, which takes a fresh view from the dialog user control provider, binds the view model to it
 * and displays it.
 */
using System;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Presentation.ViewModels;
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Providers
{
    internal sealed class StickyNoteDialogProvider : IStickyNoteDialogProvider
    {
        private readonly IStickyNoteRepository _manager;
        private readonly IStickyNotesImportanceLevelProvider _importanceLevelProvider;
        private readonly IRolePermissionProvider _rolePermissionProvider;
        private readonly IMessageBoxProvider _messageBoxProvider;
        private readonly IDialogUserControlProvider _dialogUserControlProvider;
        private readonly IPlatformProvider _platformProvider;

        public StickyNoteDialogProvider([NotNull] IStickyNoteRepository stickyNotesRepository, [NotNull]IStickyNotesImportanceLevelProvider importanceLevelProvider, [NotNull]IRolePermissionProvider rolePermissionProvider, [NotNull] IMessageBoxProvider messageBoxProvider, [NotNull] IDialogUserControlProvider dialogUserControlProvider, [NotNull] IPlatformProvider platformProvider)
        {
            _manager = stickyNotesRepository;
            _importanceLevelProvider = importanceLevelProvider;
            _rolePermissionProvider = rolePermissionProvider;
            _messageBoxProvider = messageBoxProvider;
            _dialogUserControlProvider = dialogUserControlProvider;
            _platformProvider = platformProvider;
        }

        public void ShowEditDialog(IStickyNote stickyNoteItem)
        {
            var viewModel = new StickyNoteEditDialogViewModel(stickyNoteItem, _manager, _importanceLevelProvider, _rolePermissionProvider, _messageBoxProvider, _platformProvider);
            Show(viewModel);
        }

        public void ShowDialog(Guid deviceId)
        {
            // GetByDevice reloads all notes from the platform configuration on every call, so the
            // add-or-edit choice reflects the current stored state.
            var stickyNote = _manager.GetByDevice(deviceId);
            if (stickyNote == null)
            {
                ShowAddDialog(deviceId);
                return;
            }
            ShowEditDialog(stickyNote);
        }

        private void ShowAddDialog(Guid deviceId)
        {
            // The add view model receives the device id rather than a note, and unlike the edit
            // view model it is not given the message box or platform providers.
            var viewModel = new StickyNoteAddDialogViewModel(deviceId, _manager, _importanceLevelProvider, _rolePermissionProvider);
            Show(viewModel);
        }

        private void Show(StickyNoteDialogViewModel viewModel)
        {
            var view = _dialogUserControlProvider.GetDialogUserControl();
            // DataContext is set before ShowDialog, so the view's bindings resolve against this
            // view model when it opens.
            view.DataContext = viewModel;
            view.ShowDialog();
        }
    }
}
