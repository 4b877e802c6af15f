/*
 * Supplies the view model for the add dialog. It keeps the target device id and starts with the
 * general importance level. On confirm it builds a new note from the current message, level and
 * device, and passes it to the repository before the base class closes the window.
 */
using System;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.SC.Domain;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.ViewModels
{
    internal class StickyNoteAddDialogViewModel : StickyNoteDialogViewModel
    {
        private readonly Guid _deviceId;

        internal StickyNoteAddDialogViewModel(
            Guid deviceId,
            IStickyNoteRepository stickyNotesRepository,
            IStickyNotesImportanceLevelProvider importanceLevelProvider,
            IRolePermissionProvider rolePermissionProvider)
            : base(DialogMode.Add, stickyNotesRepository, importanceLevelProvider, rolePermissionProvider)
        {
            _deviceId = deviceId;
            // The starting importance is looked up through the provider by the general importance
            // id.
            ImportanceLevel = importanceLevelProvider.GetImportanceLevelById(ImportanceLevel.GeneralImportanceId);
        }

        protected override void OnConfirm(object obj)
        {
            StickyNotesItem item = new StickyNotesItem(Message, ImportanceLevel.Id, _deviceId);
            // The create call runs before base.OnConfirm, so the window closes only after the
            // repository call returns. If that call throws, the dialog stays open.
            _manager.Create(item);
            base.OnConfirm(obj);
        }
    }
}
