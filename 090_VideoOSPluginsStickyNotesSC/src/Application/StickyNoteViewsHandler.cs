/*
 * Keeps the sticky notes shown in Smart Client image viewers in step with repository messages.
 * Init subscribes to new-viewer creation and to the change and delete events of the repository's
 * message channel. Each new Standard or SmartView viewer is wrapped in a StickyNoteImageViewer and
 * tracked until it raises ViewClosed. Messages are handed to the WPF dispatcher, which then calls
 * SetStickyNote or RemoveStickyNote for every tracked view of the note's device. Close undoes
 * these subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using VideoOS.Plugins.StickyNotes.SC.Application.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Platform.Client;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.Utilities.Validation;

namespace VideoOS.Plugins.StickyNotes.SC.Application
{
    internal sealed class StickyNoteViewsHandler : IStickyNoteViewsHandler
    {
        // Manage only these views, we don't have things to do on other views
        private static readonly List<ImageViewerType> SupportedViewTypes = new List<ImageViewerType>
        {
            ImageViewerType.Standard,
            ImageViewerType.SmartView
        };

        private readonly IStickyNoteRepository _stickyNotesRepository;
        private readonly IPlatformProvider _platformProvider;
        private readonly IStickyNoteDialogProvider _dialogProvider;
        private readonly ILicensePermissionProvider _licensePermissionProvider;
        private readonly IStickyNotesImportanceLevelProvider _importanceLevelProvider;

        /// <summary>
        /// Read from Application.Current on every access, not cached at construction.
        /// </summary>
        private static Dispatcher _dispatcher => System.Windows.Application.Current.Dispatcher;

        /// <summary>
        /// Viewers are added in AddStickyNoteDeviceView and dropped when they raise ViewClosed;
        /// SetStickyNote and RemoveStickyNote search this list by device id.
        /// </summary>
        private readonly List<IStickyNoteImageViewer> _stickyNotesViews = new List<IStickyNoteImageViewer>();

        internal StickyNoteViewsHandler(
            [NotNull] IStickyNoteRepository stickyNotesRepository, 
            [NotNull] IPlatformProvider platformProvider,
            [NotNull] IStickyNoteDialogProvider dialogProvider,
            [NotNull] ILicensePermissionProvider licensePermissionProvider,
            [NotNull] IStickyNotesImportanceLevelProvider importanceLevelProvider)
        {
            _stickyNotesRepository = stickyNotesRepository;
            _platformProvider = platformProvider;
            _dialogProvider = dialogProvider;
            _licensePermissionProvider = licensePermissionProvider;
            _importanceLevelProvider = importanceLevelProvider;
        }

        /// <summary>
        /// Call once after construction: each += adds another delegate, so a second call would
        /// handle every message and new viewer twice.
        /// </summary>
        public void Init()
        {
            _platformProvider.ClientControl.NewImageViewerControlEvent += AddStickyNoteDeviceView;
            _stickyNotesRepository.MessageCommunicationManager.StickyNoteChanged += StickyNoteChanged;
            _stickyNotesRepository.MessageCommunicationManager.StickyNoteDeleted += StickyNoteDeleted;
        }

        /// <summary>
        /// Detaches every handler that Init and AddStickyNoteDeviceView attached, so later messages
        /// and viewer closings no longer reach this object.
        /// </summary>
        public void Close()
        {
            _stickyNotesRepository.MessageCommunicationManager.StickyNoteChanged -= StickyNoteChanged;
            _stickyNotesRepository.MessageCommunicationManager.StickyNoteDeleted -= StickyNoteDeleted;
            _platformProvider.ClientControl.NewImageViewerControlEvent -= AddStickyNoteDeviceView;
            _stickyNotesViews.ForEach(x =>
            {
                x.ViewClosed -= RemoveStickyNoteDeviceView;
            });
        }

        /// <summary>
        /// The channel passes the changed note itself as sender; any other sender type makes this
        /// cast throw InvalidCastException.
        /// </summary>
        private void StickyNoteChanged(object sender, EventArgs e)
        {
            IStickyNote stickyNoteItem = (IStickyNote)sender;
            _dispatcher.NullCheck(string.Empty);
            // BeginInvoke queues SetStickyNote to run on the UI thread rather than on the thread
            // that raised the event, and returns without waiting.
            _dispatcher.BeginInvoke(new Action(() => SetStickyNote(stickyNoteItem)));
        }

        private void StickyNoteDeleted(object sender, EventArgs e)
        {
            // For deletions the sender is the boxed device Guid rather than a note; unboxing any
            // other type throws.
            Guid deviceId = (Guid)sender;
            _dispatcher.NullCheck(string.Empty);
            _dispatcher.BeginInvoke(new Action(() => RemoveStickyNote(deviceId)));
        }

        private void AddStickyNoteDeviceView(ImageViewerAddOn imageViewerAddOn)
        {
            // Viewers of any type other than Standard and SmartView get no wrapper and are never
            // tracked.
            if (!SupportedViewTypes.Contains(imageViewerAddOn.ImageViewerType))
            {
                return;
            }

            var imageViewer = new StickyNoteImageViewer(
                imageViewerAddOn, 
                _dialogProvider,
                _licensePermissionProvider, 
                _stickyNotesRepository,
                _importanceLevelProvider, 
                _platformProvider);

            _stickyNotesViews.Add(imageViewer);
            imageViewer.ViewClosed += RemoveStickyNoteDeviceView;
        }

        private void RemoveStickyNoteDeviceView(object sender, EventArgs e)
        {
            // Only StickyNoteImageViewer instances subscribe here, hence the cast; the Contains
            // check turns a repeated or unknown ViewClosed into a no-op.
            var stickyNoteImageViewer = (StickyNoteImageViewer)sender;
            if (_stickyNotesViews.Contains(stickyNoteImageViewer))
            {
                stickyNoteImageViewer.ViewClosed -= RemoveStickyNoteDeviceView;
                _stickyNotesViews.Remove(stickyNoteImageViewer);
            }
        }

        /// <summary>
        /// Every tracked view whose DeviceId matches gets the note, so two viewers of one device
        /// both update; with no match nothing happens.
        /// </summary>
        public void SetStickyNote([NotNull] IStickyNote stickyNote)
        {
            foreach (var view in _stickyNotesViews)
            {
                if (view.DeviceId == stickyNote.DeviceId)
                {
                    view.SetStickyNote(stickyNote);
                }
            }
        }

        /// <summary>
        /// Works like SetStickyNote: each view of deviceId drops its note, and an unknown device
        /// leaves every view unchanged.
        /// </summary>
        public void RemoveStickyNote(Guid deviceId)
        {
            foreach (var view in _stickyNotesViews)
            {
                if (view.DeviceId == deviceId)
                {
                    view.RemoveStickyNote();
                }
            }
        }
    }
}
