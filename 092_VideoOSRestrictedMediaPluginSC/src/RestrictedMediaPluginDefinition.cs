using System;
using Calbevia.Build.Info_VideoOS.RestrictedMedia.Plugin.SC;
using VideoOS.Platform;

namespace VideoOS.RestrictedMedia.Plugin.SC
{
    /// <summary>
    /// The restricted media plug-in as the desktop client loads it. Its dialogs
    /// (Views.RestrictedMediaListView, RestrictedMediaCreateOrEditView, RestrictedMediaProgressView,
    /// RestrictedMediaRemoveLiveMessageBoxView) are opened with their view models.
    /// </summary>
    public class RestrictedMediaPluginDefinition : PluginDefinition
    {
        internal static readonly Guid RestrictedMediaPluginId = new Guid("5d0e6a4b-3c1f-4f7e-9b2a-8e6c1d2f4a90");

        public override Guid Id => RestrictedMediaPluginId;

        public override string Name => "Restricted media";

        public override string VersionString => BuildMetadata.Version.ToString();

        public override void Close()
        {
        }
    }
}
