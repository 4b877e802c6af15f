/*
 * Entity storing one settings record: a text identifier and its value serialized as a JSON string,
 * plus the base entity's id and audit fields.
 */
using System.ComponentModel.DataAnnotations.Schema;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.GlobalSettings;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.GlobalSettings
{
    public class RepoGlobalSettings : ARepoBaseEntity, IRepoGlobalSettings
    {
        #region Implementation of IRepoGlobalSettings
        public string GlobalSettingsIndentificator { get; set; }

        public string ValueJSon { get; set; }

        #endregion Implementation of IRepoGlobalSettings
    }
}
