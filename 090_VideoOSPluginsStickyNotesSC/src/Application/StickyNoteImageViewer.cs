/*
 * Attaches one sticky note to a camera image viewer and shows it as a WPF overlay while the viewer
 * is in live mode. The constructor loads the stored note for the current camera if that device is
 * licensed, then subscribes to the add-on's live, property, close and layout events. Live start
 * shows the note and live stop hides it. A change of camera drops the old note and loads the new
 * one, and close removes everything and raises ViewClosed. The assigned note (_stickyNoteItem) is
 * kept apart from the overlay objects, which exist only while the note is shown.
 */
using System;
using System.Collections.Generic;

using VideoOS.Platform.Client;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.Plugins.StickyNotes.SC.Application.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Presentation.Views;
using VideoOS.Plugins.StickyNotes.SC.Presentation.ViewModels;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.Common.Platform;

namespace VideoOS.Plugins.StickyNotes.SC.Application
{
    internal sealed class StickyNoteImageViewer : IStickyNoteImageViewer
    {
        public event EventHandler ViewClosed;

        /// <summary>
        /// Id returned by ActiveElementsOverlayAdd for the overlay now on screen. HideStickyNote
        /// removes the overlay by this id and then resets it to Guid.Empty.
        /// </summary>
        private Guid _overlayId;

        private readonly ImageViewerAddOn _imageViewerAddOn;

        /// <summary>
        /// The note assigned to this viewer. It can be set while nothing is shown, for example
        /// outside live mode, and ShowStickyNote reads it on the next live start.
        /// </summary>
        private IStickyNote _stickyNoteItem;

        private StickyNoteUserControl _stickyNoteUserControl;
        private StickyNoteViewModel _stickyNoteViewModel;
        private readonly IStickyNoteDialogProvider _dialogProvider;
        private readonly ILicensePermissionProvider _licensePermissionProvider;
        private readonly IStickyNoteRepository _stickyNotesRepository;
        private readonly IStickyNotesImportanceLevelProvider _importanceLevelProvider;
        private readonly IPlatformProvider _platformProvider;

        public bool HasStickyNote => _stickyNoteItem != null;

        public Guid DeviceId { get; private set; }

        public string DeviceName { get; private set; }

        /// <summary>
        /// Both overlay objects are created together in ShowStickyNote and cleared together in
        /// HideStickyNote, so either both are null or neither is.
        /// </summary>
        private bool IsStickyNoteShown => _stickyNoteUserControl != null && _stickyNoteViewModel != null;

        internal StickyNoteImageViewer(
            [NotNull] ImageViewerAddOn imageViewerAddOn,
            [NotNull] IStickyNoteDialogProvider dialogProvider,
            [NotNull] ILicensePermissionProvider licensePermissionProvider,
            [NotNull] IStickyNoteRepository stickyNotesRepository,
            [NotNull] IStickyNotesImportanceLevelProvider importanceLevelProvider,
            IPlatformProvider platformProvider)
        {
            _imageViewerAddOn = imageViewerAddOn;
            _dialogProvider = dialogProvider;
            _stickyNotesRepository = stickyNotesRepository;
            _licensePermissionProvider = licensePermissionProvider;
            _importanceLevelProvider = importanceLevelProvider;
            _platformProvider = platformProvider;
            // Runs before the event subscriptions so DeviceId and any stored note are in place. If
            // the viewer is already live, SetStickyNote shows the note at once.
            OnCameraUpdated();

            _imageViewerAddOn.StartLiveEvent += StartLiveHandler;
            _imageViewerAddOn.StopLiveEvent += StopLiveHandler;
            _imageViewerAddOn.PropertyChangedEvent += PropertyChangedHandler;
            _imageViewerAddOn.CloseEvent += Close;

            _imageViewerAddOn.UserControlSizeOrLocationChangedEvent += UserControlSizeOrLocationChangedHandler;
        }

        private void OnCameraUpdated()
        {
            // A viewer with no camera maps to Guid.Empty, which is the same value
            // PropertyChangedHandler computes. Property changes on an empty viewer therefore don't
            // trigger repeated reloads.
            DeviceId = _imageViewerAddOn.CameraFQID == null ? Guid.Empty : _imageViewerAddOn.CameraFQID.ObjectId;
            DeviceName = _imageViewerAddOn.CameraName;

            if (HasStickyNote)
            {
                // Clears the previous camera's note and overlay before loading, so a note never
                // stays on a camera it doesn't belong to.
                RemoveStickyNote();
            }

            // Only a licensed device gets its stored note loaded. Otherwise the viewer stays empty
            // after the removal above.
            if (_licensePermissionProvider.IsDeviceLicensed(DeviceId, true))
            {
                var stickyNote = _stickyNotesRepository.GetByDevice(DeviceId);
                if (stickyNote != null)
                {
                    SetStickyNote(stickyNote);
                }
            }
        }

        private void StartLiveHandler(object sender, EventArgs e)
        {
            // The IsStickyNoteShown check stops a second overlay from being added when live starts
            // again while one is already shown.
            if (HasStickyNote && !IsStickyNoteShown)
            {
                ShowStickyNote();
            }
        }

        private void StopLiveHandler(object sender, EventArgs e)
        {
            if (IsStickyNoteShown)
            {
                HideStickyNote();
            }
        }

        private void PropertyChangedHandler(object sender, EventArgs e)
        {
            var cameraId = _imageViewerAddOn.CameraFQID != null ? _imageViewerAddOn.CameraFQID.ObjectId : Guid.Empty;
            // Reloads only when the camera id actually differs, so other property changes leave
            // the note and overlay untouched.
            if (DeviceId != cameraId)
            {
                OnCameraUpdated();
            }
        }

        private void UserControlSizeOrLocationChangedHandler(object sender, EventArgs e)
        {
            // Does nothing while the note is hidden, because the view model is null then.
            _stickyNoteViewModel?.RefreshLayout();
        }

        /// <summary>
        /// Replaces the assigned note. Outside live mode the note is only stored; when it is
        /// already shown, the existing view model takes the new item instead of a new overlay being
        /// built.
        /// </summary>
        public void SetStickyNote([NotNull] IStickyNote stickyNote)
        {
            _stickyNoteItem = stickyNote;

            if (_imageViewerAddOn.InLiveMode)
            {
                if (IsStickyNoteShown)
                {
                    _stickyNoteViewModel.SetItem(stickyNote);
                }
                else
                {
                    ShowStickyNote();
                }
            }
        }

        private void ShowStickyNote()
        {
            // Builds a new view model and control on every show. HideStickyNote discards them, so
            // nothing is reused between live sessions.
            _stickyNoteViewModel = new StickyNoteViewModel(_stickyNoteItem, _dialogProvider, _imageViewerAddOn,
                 _importanceLevelProvider, _platformProvider);

            _stickyNoteUserControl = new StickyNoteUserControl()
            {
                DataContext = _stickyNoteViewModel,
                Tag = Guid.NewGuid()
            };

            var userControlList = new List<StickyNoteUserControl>()
            {
                _stickyNoteUserControl
            };

            var overlayRenderParameters = new ActiveElementsOverlayRenderParameters
            {
                Placement = OverlayPlacement.Bottom,
                ShowAlways = true,
                ZOrder = 1
            };

            // Keeps the returned id so that HideStickyNote can remove exactly this overlay.
            _overlayId = _imageViewerAddOn.ActiveElementsOverlayAdd(userControlList, overlayRenderParameters);
        }

        private void HideStickyNote()
        {
            // Removes the overlay from the add-on first, then drops the references so
            // IsStickyNoteShown turns false.
            _imageViewerAddOn.ActiveElementsOverlayRemove(_overlayId);

            _stickyNoteViewModel = null;
            _stickyNoteUserControl = null;

            _overlayId = Guid.Empty;
        }

        /// <summary>
        /// Hides the note only if it is shown, then always clears the assignment, so HasStickyNote
        /// is false afterwards in both cases.
        /// </summary>
        public void RemoveStickyNote()
        {
            if (IsStickyNoteShown)
            {
                HideStickyNote();
            }

            _stickyNoteItem = null;
        }

        private void Close(object sender, EventArgs e)
        {
            // Unsubscribes all five handlers, this one included, so the add-on stops calling into
            // this instance after close.
            _imageViewerAddOn.CloseEvent -= Close;
            _imageViewerAddOn.StartLiveEvent -= StartLiveHandler;
            _imageViewerAddOn.StopLiveEvent -= StopLiveHandler;
            _imageViewerAddOn.PropertyChangedEvent -= PropertyChangedHandler;
            _imageViewerAddOn.UserControlSizeOrLocationChangedEvent -= UserControlSizeOrLocationChangedHandler;

            if (HasStickyNote)
            {
                RemoveStickyNote();
            }

            // Raised last, after the overlay has been removed and the note cleared.
            ViewClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
