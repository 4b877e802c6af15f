/*
 * Builds and wires the blurring plugin's objects. One blur effect repository, whose per-device
 * default timeout comes from configuration, is created once. It is handed to the timeout handler,
 * the toolbar plugin and the views handler, so all three work on the same set of effects. A
 * license reader and a role permission provider are passed to the toolbar plugin. Init starts the
 * timeout and view handlers only when the plugin is licensed and at least one device is licensed.
 * Otherwise it calls Close and returns, so Close can run on handlers whose Initialize was never
 * called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Plugins.Blurring.Common.Core;
using VideoOS.Plugins.Blurring.SC.Application;
using VideoOS.Plugins.Blurring.SC.Domain;
using VideoOS.Plugins.Blurring.SC.Infrastructure;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Providers;
using VideoOS.Plugins.Common.License;
using VideoOS.Plugins.Common.OEM;
using VideoOS.Plugins.Common.Permission;
using ILicensePermissionProvider = VideoOS.Plugins.Common.Permission.ILicensePermissionProvider;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Client;
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Plugins.Blurring.SC.Core
{
    public sealed class BlurringPluginDefinition : PluginDefinition
    {
        public override Guid Id => VideoOS.Plugins.Blurring.Common.Core.Blurring.BlurringId;
        public override string Name => "BlurringPluginDefinition";
        public override Image Icon => null;
        public override string Manufacturer => _oemResourcesController.ManufacturerName;
        public override List<ViewItemToolbarPlugin> ViewItemToolbarPlugins { get; }

        private readonly ILicensePermissionProvider _licensePermissionProvider;
        private readonly OemResourcesController _oemResourcesController = new OemResourcesController();
        private readonly BlurreableViewsHandler _blurreableViewsHandler;
        private readonly BlurTimeoutHandler _blurTimeoutHandler;

        public BlurringPluginDefinition()
        {
            // This single repository instance is the shared state for the toolbar, the timeout
            // handler and the views handler. An effect created from the toolbar is therefore the
            // same one that the timeout and the live views react to.
            var blurEffectRepository = new BlurEffectRepository(new BlurDefaultTimeoutProvider(new BlurringConfigurationProvider()));
            _blurTimeoutHandler = new BlurTimeoutHandler(blurEffectRepository, new BlurBackgroundTimer());
            
            var platformProvider = new PlatformProvider();
            var licenseWrapper = new LicenseWrapper(platformProvider);
            // The license reader is keyed by this plugin's Id and a fixed code string. It is kept
            // in a field because Init checks it later.
            var licensePermissionProvider = new PluginLicenseReader(Id, "XPPB", licenseWrapper, platformProvider);
            _licensePermissionProvider = licensePermissionProvider;
            
            var securityAccessWrapper = new SecurityAccessWrapper();
            var rolePermissionProvider = new RolePermissionProvider(VideoOS.Plugins.Blurring.Common.Core.Blurring.BlurringId, securityAccessWrapper, platformProvider);
            
            // ViewItemToolbarPlugins is getter-only, so this constructor is the only place the
            // toolbar list can be set.
            ViewItemToolbarPlugins = new List<ViewItemToolbarPlugin>
            {
                new ToolBarBlurringPlugin(rolePermissionProvider, _licensePermissionProvider, blurEffectRepository, platformProvider),
            };
            _blurreableViewsHandler = new BlurreableViewsHandler(blurEffectRepository, platformProvider);
            ExcludeFromAboutBox = true;
        }

        public override void Init()
        {
            // Because of short-circuit evaluation, IsAnyDeviceLicensed is queried only when
            // IsLicensed is true. Failing either check skips both Initialize calls.
            if (!_licensePermissionProvider.IsLicensed || !_licensePermissionProvider.IsAnyDeviceLicensed(false))
            {
                Close();
                return;
            }

            _blurTimeoutHandler.Initialize();
            _blurreableViewsHandler.Initialize();
        }

        public override void Close()
        {
            // Close is also reached from Init's license-failure branch, where neither handler has
            // been initialized.
            _blurTimeoutHandler.Close();
            _blurreableViewsHandler.Close();
        }

        public override List<ToolsOptionsDialogPlugin> ToolsOptionsDialogPlugins { get; }
    }
}
