/*
 * Represents one sticky note as a platform configuration Item. The message, importance level id,
 * device id and last-update time are kept in private fields and also as string entries in the
 * item's Properties dictionary. The public constructor creates a new note with a fresh object id
 * under the master site. The internal constructor rebuilds a note from a stored Item and reads
 * each property back, using a default when it is absent. Edit is the only member that changes the
 * note's fields after construction; it rewrites the properties, stamps the UTC time and raises
 * StickyNoteUpdated.
 */
using System;
using System.Globalization;
using VideoOS.Platform;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Domain
{
    [Serializable]
    internal sealed class StickyNotesItem : Item, IStickyNote
    {
        /// <summary>
        /// Kind Guid that marks sticky note items; the repository uses it to query and refresh
        /// them.
        /// </summary>
        public static readonly Guid Kind = new Guid("fe6bd3bf-0481-403d-8925-042ca8e68d91");
        private const string ItemName = "Sticky Note";
        /// <summary>
        /// The "s" sortable pattern has no fractional seconds and no offset, so a LastUpdated read
        /// back from the properties has whole-second precision.
        /// </summary>
        private const string DateTimeFormat = "s";

        private string _message;
        private Guid _importanceLevelId;
        private DateTime _lastUpdated;

        public Guid DeviceId { get; }

        public string Message
        {
            get
            {
                return _message;
            }
        }

        public Guid ImportanceLevelId
        {
            get
            {
                return _importanceLevelId;
            }
        }

        public DateTime LastUpdated
        {
            get
            {
                return _lastUpdated;
            }
        }

        public event EventHandler StickyNoteUpdated;


        public StickyNotesItem(string message, Guid importanceLevelId, Guid deviceId)
        {
            // Each new note gets Guid.NewGuid() as its object id, so creating two notes for one
            // device yields two distinct items.
            FQID = new FQID(EnvironmentManager.Instance.MasterSite.ServerId, Guid.Empty, Guid.NewGuid(), FolderType.No, Kind);
            Name = ItemName;

            DeviceId = deviceId;
            SetProperty(nameof(DeviceId), DeviceId.ToString());

            // Edit sets the message and importance properties and the timestamp. StickyNoteUpdated
            // fires here too, but no handler can be attached yet during construction.
            Edit(message, importanceLevelId);
        }

        internal StickyNotesItem(Item item)
        {
            FQID = item.FQID;
            Name = item.Name;
            // Properties is cleared before copying, so it ends up holding exactly the source
            // item's entries.
            Properties.Clear();
            foreach (var pair in item.Properties)
            {
                Properties.Add(pair.Key, pair.Value);
            }

            _message = GetProperty(nameof(Message), string.Empty);

            LoadLastUpdated();

            // A missing ImportanceLevelId falls back to the general level's id; a stored value
            // that is not a Guid makes the Guid constructor throw.
            _importanceLevelId = new Guid(GetProperty(nameof(ImportanceLevelId), ImportanceLevel.GeneralImportanceId.ToString()));

            var guid = GetProperty(nameof(DeviceId), Guid.Empty.ToString());
            // A missing DeviceId becomes Guid.Empty.
            DeviceId = new Guid(guid);
        }

        public void Edit(string message, Guid importanceLevelId)
        {
            _message = message;
            SetProperty(nameof(Message), _message);

            _importanceLevelId = importanceLevelId;
            SetProperty(nameof(ImportanceLevelId), _importanceLevelId.ToString());

            _lastUpdated = DateTime.UtcNow;
            StoreLastUpdated();

            StickyNoteUpdated?.Invoke(this, EventArgs.Empty);
        }

        private string GetProperty(string key, string defaultValue = null)
        {
            if (!Properties.TryGetValue(key, out var value))
            {
                return defaultValue;
            }
            return value;
        }

        private void SetProperty(string key, string value)
        {
            if (Properties.ContainsKey(key))
            {
                Properties[key] = value;
                return;
            }

            Properties.Add(key, value);
        }

        private void LoadLastUpdated()
        {
            // When LastUpdated is absent, the default is the current UTC time in the same format.
            // Parsing then succeeds and the note takes the load time, but no property is written.
            if (!DateTime.TryParse(GetProperty(nameof(LastUpdated), DateTime.UtcNow.ToString(DateTimeFormat)),
                DateTimeFormatInfo.CurrentInfo, DateTimeStyles.AdjustToUniversal, out var lastUpdated))
            {
                // Unparseable text is replaced with the current UTC time and written back, so the
                // property is valid afterwards.
                _lastUpdated = DateTime.UtcNow;
                StoreLastUpdated();
                return;
            }
            // The "s" text carries no zone designator, so the parsed value is marked as UTC
            // explicitly to match what StoreLastUpdated wrote.
            _lastUpdated = DateTime.SpecifyKind(lastUpdated, DateTimeKind.Utc);
        }

        private void StoreLastUpdated()
        {
            SetProperty(nameof(LastUpdated), _lastUpdated.ToString(DateTimeFormat));
        }
    }
}
