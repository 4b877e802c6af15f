/*
 * Binds the generic entity DAL base to RepoIncidentCall and exposes it as
 * IRepositoryIncidentCallDAL. It adds nothing of its own, so its operations are those of
 * RepositoryEntityObjectBaseDAL working on the supplied context.
 */
using System.Data.Entity;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common;
using VideoOS.IM.Server.Repository.Interfaces.IncidentCall;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentCall;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentCall
{
    public class RepositoryIncidentCallDAL : RepositoryEntityObjectBaseDAL<RepoIncidentCall>, IRepositoryIncidentCallDAL
    {
        public RepositoryIncidentCallDAL(IncidentManagerContext inDb) : base(inDb)
        {
        }
    }
}
