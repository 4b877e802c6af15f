/*
 * Describes the fall detection plugin to the PluginInfo base. It supplies a fixed plugin id, a
 * license type code, a configuration kind id and a configuration name, all held as constants or
 * static fields.
 */
using System;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.License;
using VideoOS.Verticals.Healthcare.MC.Resources;

namespace VideoOS.Verticals.Healthcare.MC.Bundles.FallDetection
{
    internal class FallDetectionPlugin : PluginInfo
    {
        public const string FallDetectionPluginLicenseType = "XPFD";

        /// <summary>
        /// Fall Detection Plugin Id. Make sure there's an actual plugin with that Id
        /// </summary>
        public static readonly Guid PluginId = new Guid("22a36f4d-c16a-4bd2-9b3c-d08e56eeb75b");

        public static readonly Guid FallDetectionConfigurationKind = new Guid("7E4BD4DE-13D8-4758-A0D9-3329E8F3FCE9");
        private const string FallDetectionConfigurationName = "FallDetection Configuration";

        /// <summary>
        /// The license type code is passed as both the second and third base argument.
        /// </summary>
        public FallDetectionPlugin() : base(PluginId,
            FallDetectionPluginLicenseType,
            FallDetectionPluginLicenseType,
            FallDetectionConfigurationKind,
            FallDetectionConfigurationName)
        { }
    }
}
