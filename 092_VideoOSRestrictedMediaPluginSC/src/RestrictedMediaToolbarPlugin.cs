using System;
using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.RestrictedMedia.Plugin.SC.Models;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels;
using VideoOS.RestrictedMedia.Plugin.SC.Views;

namespace VideoOS.RestrictedMedia.Plugin.SC
{
    /// <summary>The client's entry to the plug-in: a view item toolbar button that opens the restriction list.</summary>
    internal class RestrictedMediaToolbarPlugin : ViewItemToolbarPlugin
    {
        private static readonly Guid ToolbarPluginId = new Guid("0c3b7e59-2a61-4d8f-b0e4-6a9d35f1c7e2");

        public override Guid Id => ToolbarPluginId;

        public override string Name => "Restricted media";

        /// <summary>Camera view items in the live and playback workspaces, as restrictions cover live and recorded video.</summary>
        public override void Init()
        {
            ViewItemToolbarPlaceDefinition.ViewItemIds = new List<Guid> { ViewAndLayoutItem.CameraBuiltinId };
            ViewItemToolbarPlaceDefinition.WorkSpaceIds = new List<Guid> { ClientControl.LiveBuildInWorkSpaceId, ClientControl.PlaybackBuildInWorkSpaceId };
            ViewItemToolbarPlaceDefinition.WorkSpaceStates = new List<WorkSpaceState> { WorkSpaceState.Normal };
        }

        public override void Close()
        {
        }

        public override ViewItemToolbarPluginInstance GenerateViewItemToolbarPluginInstance() => new RestrictedMediaToolbarPluginInstance();
    }

    internal class RestrictedMediaToolbarPluginInstance : ViewItemToolbarPluginInstance
    {
        public override string Title { get; set; } = "Restricted media";

        /// <summary>Opens the list; "help" has no page to show here.</summary>
        public override void Activate()
        {
            new RestrictedMediaListView(owner => new RestrictedMediaListViewModel(new RestrictedMediaCommand(_ => { }), new RestrictedMediaStore(), new RestrictedMediaDialogs(owner))).ShowDialog();
        }

        public override void Close()
        {
        }
    }
}
