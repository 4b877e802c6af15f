/*
 * Registers the sticky-note toolbar action for camera and hotspot view items in the live workspace
 * in its normal state. The constructor stores the shared services, and
 * GenerateViewItemToolbarPluginInstance passes those same objects to every toolbar instance it
 * creates. All buttons therefore share one communication manager, repository and dialog provider.
 * Init only sets where the button appears. Cleanup is done per instance, so the plugin's own Close
 * is empty.
 */
using System;
using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.StickyNotes.SC.Application.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.Common.Platform;

namespace VideoOS.Plugins.StickyNotes.SC.Core
{
    internal sealed class ToolBarStickyNotesPlugin : ViewItemToolbarPlugin
    {
        private readonly ILicensePermissionProvider _licensePermissionProvider;
        private readonly IStickyNoteDialogProvider _dialogProvider;
        private readonly IPlatformProvider _platformProvider;
        private readonly IStickyNotesMessageCommunicationManager _communicationManager;
        private readonly IStickyNoteRepository _stickyNotesRepository;
        private readonly IRolePermissionProvider _rolePermissionProvider;

        public override ToolbarPluginOverflowMode ToolbarPluginOverflowMode => ToolbarPluginOverflowMode.AsNeeded;

        /// <summary>
        /// A new Guid object is built on each read, but from the same literal, so the value never
        /// changes.
        /// </summary>
        public override Guid Id => new Guid("963a5e59-d3d9-4e17-b4ea-ec7cde2378c0");

        public override string Name => "ToolBarStickyNotesPlugin";

        public override ToolbarPluginType ToolbarPluginType => ToolbarPluginType.Action;

        public ToolBarStickyNotesPlugin(
            [NotNull] IRolePermissionProvider rolePermissionProvider,
            [NotNull] ILicensePermissionProvider licensePermissionProvider,
            [NotNull] IStickyNoteDialogProvider dialogProvider,
            [NotNull] IPlatformProvider platformProvider,
            [NotNull] IStickyNotesMessageCommunicationManager communicationManager,
            [NotNull] IStickyNoteRepository stickyNotesRepository)
        {
            _licensePermissionProvider = licensePermissionProvider;
            _platformProvider = platformProvider;
            _dialogProvider = dialogProvider;
            _communicationManager = communicationManager;
            _stickyNotesRepository = stickyNotesRepository;
            _rolePermissionProvider = rolePermissionProvider;
        }

        /// <summary>
        /// Holds nothing of its own to release; each instance's Close undoes its own registrations.
        /// </summary>
        public override void Close()
        {
        }

        /// <summary>
        /// Called once for each view item the button is placed on. Every instance gets the same
        /// shared service objects.
        /// </summary>
        public override ViewItemToolbarPluginInstance GenerateViewItemToolbarPluginInstance()
        {
            return new ToolBarStickyNotesPluginInstance(
                _rolePermissionProvider,
                _licensePermissionProvider,
                _dialogProvider,
                _platformProvider,
                _communicationManager,
                _stickyNotesRepository);
        }

        /// <summary>
        /// The three lists limit placement: only camera and hotspot items, only the live workspace,
        /// only the normal state. Other view items, other workspaces and other states get no
        /// button.
        /// </summary>
        public override void Init()
        {
            ViewItemToolbarPlaceDefinition.ViewItemIds = new List<Guid>
            {
                ViewAndLayoutItem.CameraBuiltinId,
                ViewAndLayoutItem.HotspotBuiltinId
            };
            ViewItemToolbarPlaceDefinition.WorkSpaceIds = new List<Guid>
            {
                VideoOS.Platform.ClientControl.LiveBuildInWorkSpaceId
            };

            ViewItemToolbarPlaceDefinition.WorkSpaceStates = new List<WorkSpaceState>
            {
                WorkSpaceState.Normal
            };
        }
    }
}
