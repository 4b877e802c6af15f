/*
 * Stores sticky notes as platform item configurations under the plugin id and keeps clients in
 * step. Create, Update and Delete first require write permission, then call the platform
 * configuration and notify other clients through the message communication manager. They write an
 * audit entry only when the platform call succeeded, and each returns whether it did. Reads go to
 * the platform on every call through GetAll. Between Init and Close, the repository listens for
 * change and delete messages and answers each one by refreshing the sticky note item kind in the
 * platform configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using VideoOS.Platform;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Plugins.StickyNotes.Common.Core;
using VideoOS.Plugins.StickyNotes.Common.Infrastructure.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Application.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Domain;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Utilities.Validation;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure
{
    public class StickyNotesRepository : IStickyNoteRepository
    {
        /// <summary>
        /// Holds the last sequence GetAll loaded. When a load throws, GetAll returns this earlier
        /// value, or null if nothing has loaded yet.
        /// </summary>
        private IEnumerable<IStickyNote> _items;

        private readonly IStickyNotesAuditLogger _auditLogger;
        private readonly IRolePermissionProvider _rolePermissionProvider;
        private readonly IStickyNotesImportanceLevelProvider _stickyNotesImportanceLevelProvider;
        private readonly IPlatformProvider _platformProvider;

        /// <summary>
        /// Read from the current WPF application on each use.
        /// </summary>
        private static Dispatcher _dispatcher => System.Windows.Application.Current.Dispatcher;
        public IStickyNotesMessageCommunicationManager MessageCommunicationManager { get; }

        #region Constructor & Methods

        public StickyNotesRepository([NotNull] IPlatformProvider platformProvider, [NotNull]IStickyNotesAuditLogger auditLogger, IStickyNotesMessageCommunicationManager messageCommunicationManager, IRolePermissionProvider rolePermissionProvider, [NotNull] IStickyNotesImportanceLevelProvider stickyNotesImportanceLevelProvider)
        {
            _auditLogger = auditLogger;
            _platformProvider = platformProvider;

            MessageCommunicationManager = messageCommunicationManager;
            _rolePermissionProvider = rolePermissionProvider;
            _stickyNotesImportanceLevelProvider = stickyNotesImportanceLevelProvider;
        }

        public void Init()
        {
            MessageCommunicationManager.StickyNoteChanged += StickyNoteChanged;
            MessageCommunicationManager.StickyNoteDeleted += StickyNoteDeleted;
        }

        public void Close()
        {
            MessageCommunicationManager.StickyNoteChanged -= StickyNoteChanged;
            MessageCommunicationManager.StickyNoteDeleted -= StickyNoteDeleted;
        }

        private void StickyNoteChanged(object sender, EventArgs e)
        {
            RefreshConfiguration();
        }

        private void StickyNoteDeleted(object sender, EventArgs e)
        {
            RefreshConfiguration();
        }

        private void RefreshConfiguration()
        {
            _dispatcher.NullCheck();
            // The refresh is queued with BeginInvoke on the application dispatcher, so the message
            // handler returns without waiting for it.
            _dispatcher.BeginInvoke(new Action(() =>{ _platformProvider.Configuration.RefreshConfiguration(StickyNotesItem.Kind); }));
        }

        #endregion

        #region Methods

        public IStickyNote GetByDevice(Guid deviceId)
        {
            // The null-conditional covers GetAll returning null after a failed first load. The
            // first note whose DeviceId matches is returned; no match gives null, which the dialog
            // provider treats as add mode.
            return GetAll()?.FirstOrDefault(x => x.DeviceId == deviceId);
        }

        public bool Create(IStickyNote item)
        {
            var saveSuccessful = Save(item);
            if (saveSuccessful)
            {
                // Before auditing, the importance id is turned into a level name and the device id
                // into a camera name, each falling back to Guid text.
                _auditLogger.StickyNoteCreatedAsync(item.Message, _stickyNotesImportanceLevelProvider.GetImportanceLevelName(item.ImportanceLevelId), GetDeviceName(item));
            }
            return saveSuccessful;
        }

        public bool Update(IStickyNote item)
        {
            var saveSuccessful = Save(item);
            if (saveSuccessful)
            {
                _auditLogger.StickyNoteUpdatedAsync(item.Message, _stickyNotesImportanceLevelProvider.GetImportanceLevelName(item.ImportanceLevelId), GetDeviceName(item));
            }
            return saveSuccessful;
        }

        /// <summary>
        /// Create and Update share this path, since the platform save is the same for a new item
        /// and an edited one.
        /// </summary>
        private bool Save(IStickyNote item)
        {
            // Without write permission, the call returns false without logging or notifying.
            if (!_rolePermissionProvider.IsAllowedToWrite(false))
            {
                return false;
            }

            var createdSuccessfully = false;
            try
            {
                // The cast requires the note to be a platform Item such as StickyNotesItem. Any
                // other implementation throws InvalidCastException, which the catch logs and turns
                // into false.
                _platformProvider.Configuration.SaveItemConfiguration(StickyNotesPlugin.PluginId, (Item)item);
                // Success is recorded before notifying, so if NotifyStickyNoteChanged throws, the
                // save still returns true and the exception is only logged.
                createdSuccessfully = true;

                MessageCommunicationManager.NotifyStickyNoteChanged(item);
            }
            catch (Exception exc)
            {
                _platformProvider.EnvironmentManager.Log(nameof(StickyNotesRepository), true, nameof(Save), "Error saving Sticky Notes Item", exc);
            }
            return createdSuccessfully;
        }

        public bool Delete(IStickyNote item)
        {
            if (!_rolePermissionProvider.IsAllowedToWrite(false))
            {
                return false;
            }

            // Message, importance and device are read before the platform delete, so the audit
            // entry uses the values the note had when deletion was requested.
            var message = item.Message;
            var importanceLevelId = item.ImportanceLevelId;
            var deviceId = item.DeviceId;

            var removedSuccessfully = false;
            try
            {
                _platformProvider.Configuration.DeleteItemConfiguration(StickyNotesPlugin.PluginId, (Item)item);
                removedSuccessfully = true;

                // Only the device id is sent with the delete notification.
                MessageCommunicationManager.NotifyStickyNoteDeleted(deviceId);
            }
            catch (Exception exc)
            {
                _platformProvider.EnvironmentManager.Log(nameof(StickyNotesRepository), true, nameof(Delete), "Error deleting Sticky Notes Item", exc);
            }

            if (removedSuccessfully)
            {
                _auditLogger.StickyNoteDeletedAsync(message, _stickyNotesImportanceLevelProvider.GetImportanceLevelName(importanceLevelId), GetDeviceName(item));
            }
            return removedSuccessfully;
        }

        private string GetDeviceName(IStickyNote item)
        {
            // The device is looked up as a camera item; when none is found, the device Guid text
            // is used as the name.
            var device = _platformProvider.Configuration.GetItem(item.DeviceId, Kind.Camera);
            return device == null ? item.DeviceId.ToString() : device.Name;
        }

        private IEnumerable<IStickyNote> GetAll()
        {
            try
            {
                // Select is deferred: each stored Item becomes a StickyNotesItem only when the
                // caller enumerates the result, and a new query is made on every GetAll call.
                _items = _platformProvider.Configuration.GetItemConfigurations(StickyNotesPlugin.PluginId, null, StickyNotesItem.Kind).Select(x => new StickyNotesItem(x));
            }
            catch (Exception exc)
            {
                _platformProvider.EnvironmentManager.Log(nameof(StickyNotesRepository), true, nameof(GetAll), "Error getting all Sticky Notes Item", exc);
            }
            return _items;
        }

        #endregion
    }
}
