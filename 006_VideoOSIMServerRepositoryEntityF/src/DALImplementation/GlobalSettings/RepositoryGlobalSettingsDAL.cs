/*
 * Binds the generic entity DAL base to RepoGlobalSettings and exposes it as
 * IRepositoryGlobalSettingsDAL. The class adds nothing of its own, so its operations are those of
 * RepositoryEntityObjectBaseDAL acting on the context passed to the constructor.
 */
using System.Data.Entity;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common;
using VideoOS.IM.Server.Repository.Interfaces.GlobalSettings;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.GlobalSettings;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.GlobalSettings
{
    public class RepositoryGlobalSettingsDAL : RepositoryEntityObjectBaseDAL<RepoGlobalSettings>, IRepositoryGlobalSettingsDAL
    {
        public RepositoryGlobalSettingsDAL(IncidentManagerContext inDb) : base(inDb)
        {
        }


    }
}
