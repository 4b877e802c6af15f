/*
 * Sends and receives sticky-note change and deletion notices through the platform's message
 * communication on the master site's server. Init must be called first. It starts the
 * communication, keeps the instance, and registers one filter for each message id constant.
 * Incoming messages become the StickyNoteChanged and StickyNoteDeleted events, with the note or
 * the device id passed as the event sender. The Notify methods transmit the same ids when
 * connected, and Close unregisters both filters and disposes the communication.
 */
using System;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;
using VideoOS.Plugins.StickyNotes.SC.Application.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Application
{
    public class StickyNotesMessageCommunicationManager : IStickyNotesMessageCommunicationManager
    {
        /// <summary>
        /// Senders and receivers match on these exact strings, so a client using a different value
        /// neither sees nor sends these notices.
        /// </summary>
        public const string StickyNotesChangedMessageId = "Calbevia.Plugins.StickyNotes.Changed";
        public const string StickyNotesDeletedMessageId = "Calbevia.Plugins.StickyNotes.Deleted";

        private MessageCommunication _messageCommunication;
        /// <summary>
        /// Tokens returned by RegisterCommunicationFilter. Close needs them to unregister the
        /// handlers.
        /// </summary>
        private object _objMessageChanged;
        private object _objMessageDeleted;

        public event EventHandler StickyNoteChanged;
        public event EventHandler StickyNoteDeleted;

        public bool IsConnected => _messageCommunication != null && _messageCommunication.IsConnected;

        public void Init()
        {
            MessageCommunicationManager.Start(EnvironmentManager.Instance.MasterSite.ServerId);
            _messageCommunication = MessageCommunicationManager.Get(
                EnvironmentManager.Instance.MasterSite.ServerId
            );

            _objMessageChanged = _messageCommunication.RegisterCommunicationFilter(
                MessageChangedHandler,
                new Platform.Messaging.CommunicationIdFilter(StickyNotesChangedMessageId)
            );

            _objMessageDeleted = _messageCommunication.RegisterCommunicationFilter(
                MessageDeletedHandler,
                new Platform.Messaging.CommunicationIdFilter(StickyNotesDeletedMessageId)
            );
        }

        public void Close()
        {
            _messageCommunication?.UnRegisterCommunicationFilter(_objMessageChanged);
            _objMessageChanged = null;

            _messageCommunication?.UnRegisterCommunicationFilter(_objMessageDeleted);
            _objMessageDeleted = null;

            // Filters are unregistered before the communication is disposed. The null-conditionals
            // make Close do nothing if Init never ran.
            _messageCommunication?.Dispose();
        }

        private object MessageChangedHandler(Message message, FQID to, FQID from)
        {
            // A payload that is not an IStickyNote is ignored. The note travels as the event
            // sender, not in EventArgs, so listeners cast the sender.
            var stickyNote = message.Data as IStickyNote;
            if (stickyNote != null)
            {
                StickyNoteChanged?.Invoke(stickyNote, EventArgs.Empty);
            }

            return null;
        }

        private object MessageDeletedHandler(Message message, FQID to, FQID from)
        {
            var data = message.Data;
            // The deletion payload is the device id, and it is passed on as a boxed Guid sender.
            // Any other payload type raises nothing.
            if (data is Guid guidData)
            {
                var deviceId = guidData;
                StickyNoteDeleted?.Invoke(deviceId, EventArgs.Empty);
            }

            return null;
        }

        public void NotifyStickyNoteChanged(IStickyNote item)
        {
            // When not connected, the notice is dropped. It is neither queued nor retried.
            if (_messageCommunication.IsConnected)
            {
                // The note itself is the message data, which MessageChangedHandler reads back as
                // IStickyNote on receiving clients.
                _messageCommunication.TransmitMessage(
                    new Message(StickyNotesChangedMessageId, item),
                    null,
                    null,
                    null
                );
            }
        }

        public void NotifyStickyNoteDeleted(Guid deviceId)
        {
            if (_messageCommunication.IsConnected)
            {
                // The device id is the data, matching the Guid check in MessageDeletedHandler.
                _messageCommunication.TransmitMessage(
                    new Message(StickyNotesDeletedMessageId, deviceId),
                    null,
                    null,
                    null
                );
            }
        }
    }
}
