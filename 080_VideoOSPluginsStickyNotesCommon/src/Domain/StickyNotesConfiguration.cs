using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using VideoOS.Platform;
using VideoOS.Plugins.Common.Settings;
using VideoOS.Plugins.StickyNotes.Common.Resources;

using CommonStrings = VideoOS.Plugins.StickyNotes.Common.Resources.CommonStrings;

namespace VideoOS.Plugins.StickyNotes.Common.Domain
{
    /// <summary>
    /// Class to handle the plugin information.
    /// </summary>
    public sealed class StickyNotesConfiguration : PluginConfiguration
    {
        private const string ImportanceSettingKey = "ImportanceLevels";
        private List<ImportanceLevel> _importanceLevels;

        /// <summary>
        /// Gets or sets the list of <see cref="ImportanceLevel"/> available.
        /// </summary>
        public List<ImportanceLevel> ImportanceLevels
        {
            get => _importanceLevels;
            set
            {
                // Every assignment writes the whole list to the settings as JSON. Changing an item
                // inside the list is not persisted until the list is assigned again.
                _importanceLevels = value;
                var importanceLevelsSerialized = JsonConvert.SerializeObject(_importanceLevels);
                SetProperty(ImportanceSettingKey, importanceLevelsSerialized);
            }
        }

        /// <summary>
        /// Creates an instance of <see cref="StickyNotesConfiguration"/> to handle the configuration settings.
        /// </summary>
        /// <param name="pluginId">ID of the plugin.</param>
        /// <param name="bundleId">ID of the bundle.</param>
        /// <param name="kind">ID of the Item specific kind.</param>
        public StickyNotesConfiguration(Guid pluginId, Guid bundleId, Guid kind)
            : base(pluginId, bundleId, kind)
        {
            // A new configuration starts with the General and Warning levels.
            ImportanceLevels = ImportanceLevel.GetDefaultImportanceLevels();
        }

        /// <summary>
        /// Creates an instance of <see cref="StickyNotesConfiguration"/> to handle the configuration settings.
        /// </summary>
        /// <param name="item">Configuration item.</param>
        public StickyNotesConfiguration(Item item)
            : base(item)
        {
            // Assigning through the setter writes the normalized list straight back to the
            // settings.
            ImportanceLevels = GetStoredImportanceLevels();
        }

        // Get stored categories and return in entity format.
        private List<ImportanceLevel> GetStoredImportanceLevels()
        {
            var levelsResult = new List<ImportanceLevel>();

            var importanceLevelProperty = GetProperty(ImportanceSettingKey);
            if (!string.IsNullOrEmpty(importanceLevelProperty))
                levelsResult = JsonConvert.DeserializeObject<List<ImportanceLevel>>(importanceLevelProperty);

            // An empty result is replaced with both defaults. If General is missing, it is put
            // first. If General is present but disabled, it is re-enabled. Only one of these fixes
            // is applied.
            if (!levelsResult.Any())
            {
                levelsResult = ImportanceLevel.GetDefaultImportanceLevels();
            }
            else if (!levelsResult.Any(x => x.Id == ImportanceLevel.GeneralImportanceId))
            {
                levelsResult.Insert(0, ImportanceLevel.DefaultGeneralImportanceLevel);
            }
            else if (!levelsResult.First(x => x.Id == ImportanceLevel.GeneralImportanceId).IsEnabled)
            {
                levelsResult.First(x => x.Id == ImportanceLevel.GeneralImportanceId).IsEnabled = true;
            }

            return levelsResult;
        }

        /// <inheritdoc/>
        protected override string GetName() => CommonStrings.StickyNotesPluginName;

        ///<inheritdoc/>
        protected override Dictionary<string, string> GetReportProperties()
        {

            return new Dictionary<string, string>
            {
                {
                    MCStrings.StickyNotesConfigurationCategoryHeaderText,
                    string.Join("\n", ImportanceLevels.Select(x => x.Name))
                }
            };
        }
    }
}
