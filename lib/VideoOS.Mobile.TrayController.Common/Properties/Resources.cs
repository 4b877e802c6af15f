/*
 * Looks up each tray controller message by its property name in the embedded resource set, in
 * Culture when one is set. Each property does a fresh lookup, so a change to Culture affects every
 * later read.
 */
using System.Globalization;
using System.Resources;

namespace VideoOS.Mobile.TrayController.Common.Properties
{
    /// <summary> The tray controller's messages (Resources.resx), in the thread's UI culture. </summary>
    public static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource's full name, or each lookup throws
        /// MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager ResourceManager = new ResourceManager("VideoOS.Mobile.TrayController.Common.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// While null, ResourceManager uses the current thread's UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string MsgElevatedProcessFailed => ResourceManager.GetString(nameof(MsgElevatedProcessFailed), Culture);
        public static string MsgMissingParameter => ResourceManager.GetString(nameof(MsgMissingParameter), Culture);
        public static string MsgInvalidAddress => ResourceManager.GetString(nameof(MsgInvalidAddress), Culture);
        public static string MsgServerNotReachable => ResourceManager.GetString(nameof(MsgServerNotReachable), Culture);
        public static string MsgInvalidPorts => ResourceManager.GetString(nameof(MsgInvalidPorts), Culture);
        public static string MsgInvalidFolder => ResourceManager.GetString(nameof(MsgInvalidFolder), Culture);
        public static string MsgServerConfiguratorMissing => ResourceManager.GetString(nameof(MsgServerConfiguratorMissing), Culture);
    }
}
