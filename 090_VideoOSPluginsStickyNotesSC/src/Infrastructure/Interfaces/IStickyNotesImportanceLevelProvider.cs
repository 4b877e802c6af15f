/*
 * Contract that lists the available importance levels and looks up a level, or its name, from an
 * importance level id.
 */
using System;
using System.Collections.Generic;
using VideoOS.Plugins.StickyNotes.Common.Domain;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces
{
    public interface IStickyNotesImportanceLevelProvider
    {
        IEnumerable<ImportanceLevel> ImportanceLevels { get; }
        ImportanceLevel GetImportanceLevelById(Guid importanceLevelId);
        string GetImportanceLevelName(Guid importanceLevelId);
    }
}
