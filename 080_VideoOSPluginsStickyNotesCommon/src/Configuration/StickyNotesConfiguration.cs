/*
 * Holds the plugin's importance levels and mirrors them as a JSON string in the plugin property
 * under ImportanceLevels. A new configuration starts with the two defaults; one built from an
 * existing Item reads the stored JSON and repairs it so the General level exists and is enabled.
 * The report lists the level names.
 */
using VideoOS.Plugins.Common.Settings;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using VideoOS.Platform;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Plugins.StickyNotes.Common.Configuration
{
    public sealed class StickyNotesConfiguration : PluginConfiguration
    {
        private const string ImportanceSettingKey = "ImportanceLevels";

        private List<ImportanceLevel> _importanceLevels;

        public List<ImportanceLevel> ImportanceLevels
        {
            get { return _importanceLevels; }
            set
            {
                // Only assigning a list rewrites the stored JSON; changing items inside the
                // current list leaves the property as it was until a list is assigned again.
                _importanceLevels = value;
                var jsonImportanceLevels = JsonConvert.SerializeObject(_importanceLevels);
                SetProperty(ImportanceSettingKey, jsonImportanceLevels);
            }
        }

        public StickyNotesConfiguration(Guid pluginId, Guid bundleId, Guid kind) :
            base(pluginId, bundleId, kind)
        {
            ImportanceLevels = ImportanceLevel.GetDefaultImportanceLevels();
        }

        public StickyNotesConfiguration(Item item) : base(item)
        {
            // Goes through the setter, so the repaired list is written back to the property at
            // once.
            ImportanceLevels = GetStoredImportanceLevels();
        }

        private List<ImportanceLevel> GetStoredImportanceLevels()
        {
            List<ImportanceLevel> importanceLevels = new List<ImportanceLevel>();
            string storedImportanceLevels = GetProperty<string>(ImportanceSettingKey, null);

            if (!string.IsNullOrEmpty(storedImportanceLevels))
            {
                importanceLevels = JsonConvert.DeserializeObject<List<ImportanceLevel>>(storedImportanceLevels);
            }

            // Only one branch runs: an empty or missing list becomes both defaults, a list without
            // General gets a default General inserted at position 0, and otherwise a disabled
            // General is re-enabled.
            if (!importanceLevels.Any())
            {
                importanceLevels = ImportanceLevel.GetDefaultImportanceLevels();
            }
            else if (!importanceLevels.Any(x => x.Id == ImportanceLevel.GeneralImportanceId))
            {
                // Warning is not added back here, so a stored list may lack it.
                importanceLevels.Insert(0, ImportanceLevel.DefaultGeneralImportanceLevel);
            }
            else if (!importanceLevels.First(x => x.Id == ImportanceLevel.GeneralImportanceId).IsEnabled)
            {
                //We don't want to allow the Administrator to disable the General Importance.
                importanceLevels.First(x => x.Id == ImportanceLevel.GeneralImportanceId).IsEnabled = true;
            }

            return importanceLevels;
        }

        protected override string GetName()
        {
            return CommonStrings.StickyNotesPluginName;
        }

        protected override Dictionary<string, string> GetReportProperties()
        {
            return new Dictionary<string, string>
            {
                {
                    "Importance Levels: ", string.Join(", ", ImportanceLevels.Select(x => x.Name))
                }
            };
        }
    }
}
