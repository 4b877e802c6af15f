/*
 * Provides the blurring toolbar control for camera view items. Every instance it generates
 * receives the same four dependencies that were given to the constructor, so all instances share
 * one blur effect repository and the same permission checks. Init fills in the placement only when
 * running in the Smart Client. The placement limits the control to built-in camera view items in
 * the Live workspace while that workspace is in the Normal state.
 */
using System;
using System.Collections.Generic;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Plugins.Blurring.SC.Core
{
    internal sealed class ToolBarBlurringPlugin : ViewItemToolbarPlugin
    {
        /// <summary>
        /// A new Guid is built from the same literal on each read, so the identity never changes.
        /// </summary>
        public override Guid Id => new Guid("963a5e59-d3d9-4e17-b4ea-ec7cde2378c0");
        public override string Name => "ToolBarBlurringPlugin";
        public override ToolbarPluginOverflowMode ToolbarPluginOverflowMode => ToolbarPluginOverflowMode.AsNeeded;
        public override ToolbarPluginType ToolbarPluginType => ToolbarPluginType.UserControl;

        private readonly IRolePermissionProvider _rolePermissionProvider;
        private readonly ILicensePermissionProvider _licensePermissionProvider;
        private readonly IBlurEffectRepository _blurEffectRepository;
        private readonly IPlatformProvider _platformProvider;

        public ToolBarBlurringPlugin([NotNull] IRolePermissionProvider rolePermissionProvider, [NotNull] ILicensePermissionProvider licensePermissionProvider, [NotNull]IBlurEffectRepository blurEffectRepository, [NotNull] IPlatformProvider platformProvider)
        {
            _rolePermissionProvider = rolePermissionProvider;
            _licensePermissionProvider = licensePermissionProvider;
            _blurEffectRepository = blurEffectRepository;
            _platformProvider = platformProvider;
        }

        /// <summary>
        /// Close has nothing to release because the shared dependencies are created and owned by
        /// the plugin definition.
        /// </summary>
        public override void Close()
        {
        }

        /// <summary>
        /// Each call creates a fresh instance, but all instances reuse the same repository, so blur
        /// state is shared per device rather than per instance.
        /// </summary>
        public override ViewItemToolbarPluginInstance GenerateViewItemToolbarPluginInstance()
        {
            return new ToolBarBlurringPluginInstance(_rolePermissionProvider, _licensePermissionProvider, _blurEffectRepository, _platformProvider);
        }

        public override void Init()
        {
            // In any other environment type, ViewItemToolbarPlaceDefinition is left exactly as it
            // was.
            if (_platformProvider.EnvironmentManager.EnvironmentType != EnvironmentType.SmartClient)
            {
                return;
            }

            ViewItemToolbarPlaceDefinition.ViewItemIds = new List<Guid> { ViewAndLayoutItem.CameraBuiltinId };
            ViewItemToolbarPlaceDefinition.WorkSpaceIds = new List<Guid> { ClientControl.LiveBuildInWorkSpaceId };
            ViewItemToolbarPlaceDefinition.WorkSpaceStates = new List<WorkSpaceState> { WorkSpaceState.Normal };
        }
    }
}
