using System;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.Blurring.SC.Presentation.ViewModels;
using VideoOS.Plugins.Blurring.SC.Presentation.Views;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.Common.Platform;

namespace VideoOS.Plugins.Blurring.SC.Core
{
    /// <summary>
    /// The blurring control on one camera view item. It is shown only for a licensed camera and a
    /// user allowed to use the plug-in; its control works on the camera's shared blur effect.
    /// </summary>
    internal sealed class ToolBarBlurringPluginInstance : ViewItemToolbarPluginInstance
    {
        private readonly IRolePermissionProvider _rolePermissionProvider;
        private readonly ILicensePermissionProvider _licensePermissionProvider;
        private readonly IBlurEffectRepository _blurEffectRepository;
        private readonly IPlatformProvider _platformProvider;
        private Guid _deviceId;

        public ToolBarBlurringPluginInstance(IRolePermissionProvider rolePermissionProvider, ILicensePermissionProvider licensePermissionProvider, IBlurEffectRepository blurEffectRepository, IPlatformProvider platformProvider)
        {
            _rolePermissionProvider = rolePermissionProvider;
            _licensePermissionProvider = licensePermissionProvider;
            _blurEffectRepository = blurEffectRepository;
            _platformProvider = platformProvider;
        }

        public override void Init(Item viewItemInstance, Item window)
        {
            base.Init(viewItemInstance, window);
            // The camera of the view item, as the client stores it in the item's properties.
            _deviceId = viewItemInstance != null && viewItemInstance.Properties.TryGetValue("CurrentCameraId", out var id) && Guid.TryParse(id, out var cameraId)
                ? cameraId
                : Guid.Empty;
            Visible = Enabled = _licensePermissionProvider.IsLicensed
                                && _licensePermissionProvider.IsDeviceLicensed(_deviceId, true)
                                && _rolePermissionProvider.IsAllowedToRead(true);
        }

        public override ToolbarPluginWpfUserControl GenerateWpfUserControl()
        {
            return new BlurringUserControl { DataContext = new BlurringViewModel(_blurEffectRepository, _deviceId) };
        }

        /// <summary>
        /// The host closes the control itself (BlurringUserControl.Close); the blur stays in the
        /// shared repository until it expires or is disabled.
        /// </summary>
        public override void Close()
        {
        }
    }
}
