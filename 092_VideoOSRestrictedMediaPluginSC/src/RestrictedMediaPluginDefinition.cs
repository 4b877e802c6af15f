using System;
using System.Collections.Generic;
using Calbevia.Build.Info_VideoOS.RestrictedMedia.Plugin.SC;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace VideoOS.RestrictedMedia.Plugin.SC
{
    /// <summary>
    /// The restricted media plug-in as the desktop client loads it. Its toolbar button opens
    /// Views.RestrictedMediaListView, which opens the create/edit, progress and remove-live dialogs.
    /// </summary>
    public class RestrictedMediaPluginDefinition : PluginDefinition
    {
        internal static readonly Guid RestrictedMediaPluginId = new Guid("5d0e6a4b-3c1f-4f7e-9b2a-8e6c1d2f4a90");

        public override Guid Id => RestrictedMediaPluginId;

        public override string Name => "Restricted media";

        public override string VersionString => BuildMetadata.Version.ToString();

        /// <summary>The toolbar button through which the client opens the restriction list.</summary>
        public override List<ViewItemToolbarPlugin> ViewItemToolbarPlugins { get; } =
            new List<ViewItemToolbarPlugin> { new RestrictedMediaToolbarPlugin() };

        public override void Close()
        {
        }
    }
}
