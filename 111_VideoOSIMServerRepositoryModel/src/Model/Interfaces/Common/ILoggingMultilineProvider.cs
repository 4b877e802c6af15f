/*
 * Contract for entities that log child entries, either in full or compared against the entity's
 * previous values.
 */
using System.Collections.Generic;
using VideoOS.IM.Common.GlobalDefinitions.Localization;

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common
{
    public interface ILoggingMultilineProvider
    {
        IEnumerable<LocalizableDescriptionWrapper> GetChildEntries();

        IEnumerable<LocalizableDescriptionWrapper> GetChildEntries(IRepoBaseEntity previousValues);
    }
}
