/*
 * Binds the generic entity DAL base to RepoIncidentActivityLog and exposes it as
 * IRepositoryIncidentActivityLogDAL. It adds nothing of its own, so its operations are those of
 * RepositoryEntityObjectBaseDAL acting on the context given to the constructor.
 */
using System.Data.Entity;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common;
using VideoOS.IM.Server.Repository.Interfaces.IncidentActivityLog;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentActivityLog;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentActivityLog
{
    public class RepositoryIncidentActivityLogDAL : RepositoryEntityObjectBaseDAL<RepoIncidentActivityLog>, IRepositoryIncidentActivityLogDAL
    {
        public RepositoryIncidentActivityLogDAL(IncidentManagerContext inDb) : base(inDb)
        {
        }
    }
}
