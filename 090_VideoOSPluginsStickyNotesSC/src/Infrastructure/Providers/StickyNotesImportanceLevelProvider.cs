/*
 * Reads the importance levels from the first sticky notes configuration and resolves level ids to
 * levels and names. The list is loaded on first access to ImportanceLevels and kept for the life
 * of the instance, so this provider does not see later configuration changes.
 */
using VideoOS.Plugins.StickyNotes.Common.Core;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Providers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class StickyNotesImportanceLevelProvider : IStickyNotesImportanceLevelProvider
    {
        private readonly IStickyNotesConfigurationProvider _configurationProvider;
        private List<ImportanceLevel> _importanceLevels;

        public StickyNotesImportanceLevelProvider(IStickyNotesConfigurationProvider stickyNotesConfigurationProvider)
        {
            _configurationProvider = stickyNotesConfigurationProvider;
        }

        public IEnumerable<ImportanceLevel> ImportanceLevels
        {
            get
            {
                if (_importanceLevels == null)
                {
                    // First() throws if no configuration exists, and the cast throws if the first
                    // entry is not a StickyNotesConfiguration.
                    var stickyNotesConfiguration = (StickyNotesConfiguration)_configurationProvider.GetPluginConfiguration(StickyNotesPlugin.PluginId, StickyNotesPlugin.StickyNotesConfigurationKind).First();
                    _importanceLevels = stickyNotesConfiguration.ImportanceLevels;
                }

                return _importanceLevels;
            }
        }

        public ImportanceLevel GetImportanceLevelById(Guid importanceLevelId)
        {
            // An id matches only an enabled level. A disabled or unknown id falls through to the
            // general level, which is returned whether or not it is enabled, or null if it is
            // absent.
            var importanceLevel = ImportanceLevels.FirstOrDefault(x => x.IsEnabled && x.Id.Equals(importanceLevelId));
            if (importanceLevel != null && importanceLevel != null)
            {
                return importanceLevel;
            }

            return ImportanceLevels.FirstOrDefault(x => x.Id == ImportanceLevel.GeneralImportanceId);
        }

        public string GetImportanceLevelName(Guid importanceLevelId)
        {
            var importanceLevel = GetImportanceLevelById(importanceLevelId);
            // If no level resolves, the raw Guid text is used as the name, which then appears in
            // audit entries.
            return importanceLevel == null ? importanceLevelId.ToString() : importanceLevel.Name;
        }
    }
}
