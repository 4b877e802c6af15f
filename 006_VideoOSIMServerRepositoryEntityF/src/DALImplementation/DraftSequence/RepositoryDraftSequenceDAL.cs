/*
 * Binds the generic entity-object base DAL to RepoDraftSequence and exposes it through
 * IRepositoryDraftSequenceDAL, adding no members of its own, so all behaviour comes from the base
 * class.
 */
using System.Data.Entity;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common;
using VideoOS.IM.Server.Repository.Interfaces.DraftSequence;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DraftSequence;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.DraftSequence
{
    public class RepositoryDraftSequenceDAL : RepositoryEntityObjectBaseDAL<RepoDraftSequence>, IRepositoryDraftSequenceDAL
    {
        /// <summary>
        /// Only hands the context to the base.
        /// </summary>
        public RepositoryDraftSequenceDAL(IncidentManagerContext inDb) : base(inDb)
        {

        }
    }
}
