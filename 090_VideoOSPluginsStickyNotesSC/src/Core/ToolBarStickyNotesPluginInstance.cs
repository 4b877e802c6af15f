/*
 * Runs one sticky-note toolbar button per view item. The button is hidden when the product is not
 * licensed. Otherwise it follows the camera shown in the item and is hidden for an unlicensed
 * device or when the user lacks read permission. The icon and tooltip change with the theme and
 * with whether that camera already has a note. Hotspot items follow the camera through
 * selected-camera messages, and other items through toolbar property changes. Both paths set
 * _deviceId and call OnCameraChanged, which queries the repository again and resubscribes to
 * change and delete notices from other clients. Activate opens the add dialog only when the camera
 * has no note.
 */
using System;
using System.Drawing;
using System.Reflection;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using VideoOS.Plugins.Common.Permission;

using VideoOS.Plugins.StickyNotes.SC.Application.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using VideoOS.Plugins.Common.Platform;

namespace VideoOS.Plugins.StickyNotes.SC.Core
{
    internal sealed class ToolBarStickyNotesPluginInstance : ViewItemToolbarPluginInstance
    {
        /// <summary>
        /// Camera currently followed by this button, or Guid.Empty when the view item has none.
        /// </summary>
        private Guid _deviceId;
        private readonly ILicensePermissionProvider _licensePermissionProvider;
        /// <summary>
        /// Receiver token, set only in the licensed branch of Init. Close uses it being non-null to
        /// know registrations were made.
        /// </summary>
        private object _themeChangedReceiver;
        private readonly IStickyNoteDialogProvider _dialogProvider;
        private readonly IPlatformProvider _platformProvider;
        private Item _viewItemInstance;
        private readonly IStickyNotesMessageCommunicationManager _communicationManager;
        private readonly IStickyNoteRepository _stickyNotesRepository;
        private object _hotspotTargetChangedMessageHandler;
        private readonly IRolePermissionProvider _rolePermissionProvider;
        /// <summary>
        /// Backing field. Assign through HasStickyNote so the icon is updated.
        /// </summary>
        private bool _hasStickyNote;

        /// <summary>
        /// Loaded once per type and shared by all instances. A resource name that doesn't match
        /// makes GetManifestResourceStream return null, so Image.FromStream throws during type
        /// initialization.
        /// </summary>
        private static readonly Image _darkThemeIcon = LoadImage("Presentation.Resources.Images.sticky-note-dark-toolbar-icon.png");
        private static readonly Image _lightThemeIcon = LoadImage("Presentation.Resources.Images.sticky-note-light-toolbar-icon.png");
        private static readonly Image _darkThemeDisabledIcon = LoadImage("Presentation.Resources.Images.sticky-note-dark-theme-disabled.png");
        private static readonly Image _lightThemeDisabledIcon = LoadImage("Presentation.Resources.Images.sticky-note-light-theme-disabled.png");

        /// <summary>
        /// The setter refreshes the icon on every assignment, even when the value hasn't changed.
        /// </summary>
        public bool HasStickyNote
        {
            get => _hasStickyNote;
            set
            {
                _hasStickyNote = value;
                UpdateToolbarIcon();
            }
        }

        internal ToolBarStickyNotesPluginInstance(
            [NotNull] IRolePermissionProvider rolePermissionProvider,
            [NotNull] ILicensePermissionProvider licensePermissionProvider,
            [NotNull] IStickyNoteDialogProvider dialogProvider,
            [NotNull]IPlatformProvider platformProvider,
            [NotNull]IStickyNotesMessageCommunicationManager communicationManager,
            [NotNull]IStickyNoteRepository stickyNotesRepository)
        {
            _licensePermissionProvider = licensePermissionProvider;
            _dialogProvider = dialogProvider;
            _platformProvider = platformProvider;
            _communicationManager = communicationManager;
            _stickyNotesRepository = stickyNotesRepository;
            _rolePermissionProvider = rolePermissionProvider;
        }

        public override void Init([NotNull] Item viewItemInstance, Item window)
        {
            _viewItemInstance = viewItemInstance;

            // An unlicensed product gets a disabled, hidden button, and no receivers or handlers
            // are registered.
            if (!_licensePermissionProvider.IsLicensed)
            {
                Enabled = false;
                Visible = false;
            }
            else
            {
                _themeChangedReceiver = _platformProvider.EnvironmentManager.RegisterReceiver(
                    ThemeChangedIndicationHandler,
                    new MessageIdFilter(MessageId.SmartClient.ThemeChangedIndication));

                // Reads the camera before choosing how to follow it, so OnCameraChanged sets the
                // first visibility and icon right away.
                _deviceId = GetCameraIdFromView();
                OnCameraChanged();

                // Hotspot items show a changing camera, so they follow the selected-camera
                // message. Other items rely on the toolbar's own property changes.
                if (GetViewItemTypeId() == ViewAndLayoutItem.HotspotBuiltinId)
                {
                    _hotspotTargetChangedMessageHandler = _platformProvider.EnvironmentManager.RegisterReceiver(
                        HotspotTargetChangedMessageHandler,
                        new MessageIdFilter("SmartClient.SelectedCameraChangedIndication"));
                }
                else
                {
                    ToolbarPropertyChanged += PropertyChangedHandler;
                }

                Title = SCStrings.NoteAddDialogTitle;
            }
        }

        private void PropertyChangedHandler(object sender, EventArgs e)
        {
            Guid cameraId = GetCameraIdFromView();
            if (_deviceId != cameraId)
            {
                _deviceId = cameraId;
                OnCameraChanged();
            }
        }

        private object HotspotTargetChangedMessageHandler(Message message, FQID dest, FQID sender)
        {
            var fqid = message.RelatedFQID;
            // Ignores messages with no camera or with the camera already followed. Selecting the
            // same camera twice, for example, doesn't query the repository again.
            if (fqid != null && fqid.ObjectId != Guid.Empty && _deviceId != fqid.ObjectId)
            {
                _deviceId = fqid.ObjectId;
                OnCameraChanged();
            }

            return null;
        }

        private Guid GetCameraIdFromView()
        {
            return GetIdPropertyFromView("CurrentCameraId");
        }

        private Guid GetViewItemTypeId()
        {
            return GetIdPropertyFromView("ViewItemId");
        }

        /// <summary>
        /// A missing property, a null view item or a value that doesn't parse as a Guid all give
        /// Guid.Empty. For example, an item with no "CurrentCameraId" property is treated as
        /// showing no camera.
        /// </summary>
        private Guid GetIdPropertyFromView(string name)
        {
            string cameraIdString;
            return _viewItemInstance != null
                   && _viewItemInstance.Properties.TryGetValue(name, out cameraIdString)
                   && Guid.TryParse(cameraIdString, out var cameraId)
                ? cameraId
                : Guid.Empty;
        }

        private void OnCameraChanged()
        {
            // Without a device license or read permission, the button is hidden, shows no note,
            // and stops listening for notices.
            if (!_licensePermissionProvider.IsDeviceLicensed(_deviceId, true) || !_rolePermissionProvider.IsAllowedToRead(true))
            {
                Visible = false;
                HasStickyNote = false;
                _communicationManager.StickyNoteChanged -= OnStickyNoteChanged;
                _communicationManager.StickyNoteDeleted -= OnStickyNoteDeleted;
                return;
            }

            // One repository query per camera change decides whether the button is in its "note
            // exists" state.
            HasStickyNote = _stickyNotesRepository.GetByDevice(_deviceId) != null;

            Visible = true;
            // Removing before adding keeps exactly one subscription of each handler, although
            // OnCameraChanged runs on every camera change. Removing a handler that isn't
            // subscribed is a no-op in C#.
            _communicationManager.StickyNoteChanged -= OnStickyNoteChanged;
            _communicationManager.StickyNoteDeleted -= OnStickyNoteDeleted;
            _communicationManager.StickyNoteChanged += OnStickyNoteChanged;
            _communicationManager.StickyNoteDeleted += OnStickyNoteDeleted;
        }

        private void OnStickyNoteChanged(object sender, EventArgs e)
        {
            // Change notices can only switch the flag on, so nothing more is needed once a note is
            // known.
            if (HasStickyNote)
            {
                return;
            }

            // The cast relies on the manager raising StickyNoteChanged with the note as the
            // sender.
            var stickyNote = (IStickyNote)sender;
            if (stickyNote != null && stickyNote.DeviceId == _deviceId)
            {
                HasStickyNote = true;
            }
        }

        private void OnStickyNoteDeleted(object sender, EventArgs e)
        {
            if (!HasStickyNote)
            {
                return;
            }

            // Unboxes the sender as the device id Guid, as raised by the manager's delete handler.
            // Notices for other cameras are ignored.
            if ((Guid)sender == _deviceId)
            {
                HasStickyNote = false;
            }
        }

        private object ThemeChangedIndicationHandler(Message message, FQID destination, FQID source)
        {
            UpdateToolbarIcon();
            return null;
        }

        private void UpdateToolbarIcon()
        {
            // With no note, the button shows the normal icon and the add tooltip. With a note, it
            // shows the disabled icon with an empty tooltip, and Activate does nothing.
            if (!HasStickyNote)
            {
                Icon = ClientControl.Instance.Theme.ThemeType == ThemeType.Light ? _lightThemeIcon : _darkThemeIcon;
                Tooltip = SCStrings.NoteAddDialogTitle;
            }
            else
            {
                Icon = ClientControl.Instance.Theme.ThemeType == ThemeType.Light ? _lightThemeDisabledIcon : _darkThemeDisabledIcon;
                Tooltip = string.Empty;
            }
        }

        private static Image LoadImage(string resourceName)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            var namespaceName = executingAssembly.GetName().Name;

            // The full resource name is the assembly name, a dot, then the relative path, for
            // example
            // "<AssemblyName>.Presentation.Resources.Images.sticky-note-dark-toolbar-icon.png".
            return Image.FromStream(executingAssembly.GetManifestResourceStream(namespaceName + "." + resourceName));
        }

        public override void Activate()
        {
            // The dialog opens only when the camera has no note, which keeps it to one note per
            // device.
            if (!HasStickyNote)
            {
                _dialogProvider.ShowDialog(_deviceId);
            }
        }

        public override void Close()
        {
            // Enabled stays true unless Init found the product unlicensed, and the receiver is
            // registered only in the licensed branch. Notice handlers are subscribed exactly when
            // OnCameraChanged last left the button visible, so they are removed under that same
            // condition.
            if (Enabled && _themeChangedReceiver != null)
            {
                EnvironmentManager.Instance.UnRegisterReceiver(_themeChangedReceiver);
                ToolbarPropertyChanged -= PropertyChangedHandler;
                if (Visible)
                {
                    _communicationManager.StickyNoteChanged -= OnStickyNoteChanged;
                    _communicationManager.StickyNoteDeleted -= OnStickyNoteDeleted;
                }
            }

            // Handled apart from the block above because this receiver is registered only for
            // hotspot items.
            if (_hotspotTargetChangedMessageHandler != null)
            {
                _platformProvider.EnvironmentManager.UnRegisterReceiver(_hotspotTargetChangedMessageHandler);
                _hotspotTargetChangedMessageHandler = null;
            }
        }
    }
}
