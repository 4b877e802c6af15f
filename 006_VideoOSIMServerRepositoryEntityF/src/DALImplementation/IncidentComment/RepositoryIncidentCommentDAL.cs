/*
 * Binds the generic entity DAL base to RepoIncidentComment and exposes it as
 * IRepositoryIncidentCommentDAL. It adds nothing of its own, so its operations are those of
 * RepositoryEntityObjectBaseDAL working on the context passed in.
 */
using System.Data.Entity;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common;
using VideoOS.IM.Server.Repository.Interfaces.IncidentComment;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentComment
{
    public class RepositoryIncidentCommentDAL : RepositoryEntityObjectBaseDAL<RepoIncidentComment>, IRepositoryIncidentCommentDAL
    {
        public RepositoryIncidentCommentDAL(IncidentManagerContext inDb) : base(inDb)
        {
        }
    }
}
