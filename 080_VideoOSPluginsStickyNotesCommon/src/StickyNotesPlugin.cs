/*
 * Registers the sticky notes plugin with the shared plugin base, passing its fixed plugin id,
 * localized name, license type, configuration kind and configuration name.
 */
using VideoOS.Plugins.Common;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using System;

namespace VideoOS.Plugins.StickyNotes.Common
{
    public class StickyNotesPlugin : PluginInfo
    {
        public static readonly Guid PluginId = new Guid("693e7bff-2495-41af-aff9-7e07736342b3");
        public static readonly Guid StickyNotesConfigurationKind = new Guid("7d2302fa-8d6a-4c36-80d5-a208604c8325");

        public const string StickyNotesPluginLicenseType = "XPSN";

        //Configuration Name
        private const string StickyNotesConfigurationName = "StickyNotes Configuration";

        /// <summary>
        /// Takes no arguments, so every instance carries the same identity values.
        /// </summary>
        public StickyNotesPlugin() : base(PluginId, CommonStrings.StickyNotesPluginName, StickyNotesPluginLicenseType,
            StickyNotesConfigurationKind, StickyNotesConfigurationName)
        {
        }
    }
}
