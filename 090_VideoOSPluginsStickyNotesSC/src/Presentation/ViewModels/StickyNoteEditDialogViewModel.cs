/*
 * Supplies the view model for the edit dialog of an existing note. It fills the message and
 * importance from the note and builds the last-edited text in the client's selected time zone.
 * Confirm edits the same note instance and sends it to the repository. Delete first asks for
 * confirmation and only deletes and closes the dialog on OK.
 */
using System.Globalization;
using VideoOS.Platform.UI.Controls;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.ViewModels
{
    internal class StickyNoteEditDialogViewModel : StickyNoteDialogViewModel
    {
        private readonly IStickyNote _item;
        private readonly IMessageBoxProvider _messageBoxProvider;

        internal StickyNoteEditDialogViewModel(IStickyNote item,
            IStickyNoteRepository stickyNotesRepository,
            IStickyNotesImportanceLevelProvider importanceLevelProvider,
            IRolePermissionProvider rolePermissionProvider,
            IMessageBoxProvider messageBoxProvider,
            IPlatformProvider platformProvider) : base(DialogMode.Edit, stickyNotesRepository, importanceLevelProvider,
            rolePermissionProvider)
        {
            _item = item;
            _messageBoxProvider = messageBoxProvider;

            // This goes through the setter, which also raises CanSave, so saving is enabled from
            // the start when the note has text and the user may write.
            Message = _item.Message;
            ImportanceLevel = importanceLevelProvider.GetImportanceLevelById(item.ImportanceLevelId);

            // LastUpdated is treated as UTC and shifted into the time zone selected in the client.
            var lastUpdated =
                System.TimeZoneInfo.ConvertTimeFromUtc(_item.LastUpdated,
                    platformProvider.ClientControl.SelectedTimeZoneInfo);
            var updated = lastUpdated.ToString("g", CultureInfo.CurrentCulture);
            LastEditedText = string.Format(CultureInfo.CurrentCulture, SCStrings.NoteEditDialogLastUpdated, updated);
        }


        protected override void OnConfirm(object obj)
        {
            // The note passed in is changed in place before it is handed to the repository.
            _item.Edit(Message, ImportanceLevel.Id);
            _manager.Update(_item);
            base.OnConfirm(obj);
        }

        protected override void OnDelete(object obj)
        {
            // The same header string is passed for both title and header. Cancel is the default
            // result button, and OK is relabelled and shown in red.
            var anwser = _messageBoxProvider.Show(null, SCStrings.NoteDeleteConfirmationHeader,
                SCStrings.NoteDeleteConfirmationHeader, SCStrings.NoteDeleteConfirmationMessage,
                VideoOSMessageBox.Buttons.OKCancel, VideoOSMessageBox.ResultButtons.Cancel, null, false,
                new VideoOSMessageBox.Options
                {
                    OKButtonText = SCStrings.NoteDeleteConfirmationOKButtonText,
                    OKButtonAppearance = VideoOSMessageBox.ButtonAppearances.Red
                });

            // On Cancel, nothing is deleted and the dialog stays open.
            if (anwser.Item1 == VideoOSMessageBox.ResultButtons.OK)
            {
                _manager.Delete(_item);
                base.OnDelete(obj);
            }
        }
    }
}
