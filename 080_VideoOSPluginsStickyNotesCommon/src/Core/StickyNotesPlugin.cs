using System;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.StickyNotes.Common.Resources;

namespace VideoOS.Plugins.StickyNotes.Common.Core
{
    /// <summary>
    /// Class that contains the information about the plugin.
    /// </summary>
    public class StickyNotesPlugin : PluginInfo
    {
        /// <summary>
        /// Gest module id
        /// </summary>
        public static readonly Guid PluginId = new Guid("693e7bff-2495-41af-aff9-7e07736342b3");

        /// <summary>
        /// StickyNotes Configuration Kind.
        /// </summary>
        public static readonly Guid StickyNotesConfigurationKind = new Guid("7d2302fa-8d6a-4c36-80d5-a208604c8325");

        /// <summary>
        /// Plugin License Type Code
        /// </summary>
        public const string StickyNotesPluginLicenseType = "XPSN";

        /// <summary>
        /// This name stays the same in every language, unlike the plugin name, which is localized.
        /// </summary>
        private const string StickyNotesConfigurationName = "StickyNotes Configuration";

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public StickyNotesPlugin() : base(
            PluginId,
            CommonStrings.StickyNotesPluginName,
            StickyNotesPluginLicenseType,
            StickyNotesConfigurationKind,
            StickyNotesConfigurationName)
        {
        }
    }
}
