/*
 * Incident DAL on top of the generic entity base that changes only creation. An incident created
 * without a Start time gets the current UTC time before the base class stores it.
 */
using System;
using System.Data.Entity;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common;
using VideoOS.IM.Server.Repository.Interfaces.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Incident
{
    public class RepositoryIncidentDAL : RepositoryEntityObjectBaseDAL<RepoIncident>, IRepositoryIncidentDAL
    {
        public RepositoryIncidentDAL(IncidentManagerContext inDb) : base(inDb)
        {
        }
        
        public override async Task<RepositoryResponseBase<RepoIncident>> CreateAsync(RepoIncident inObject, CancellationToken cancellationToken)
        {
            if (inObject != null)
            {
                // An incident that already has a Start keeps it. A null inObject is passed
                // unchanged to the base, which decides how to handle it.
                if (!inObject.Start.HasValue)
                {
                    inObject.Start = DateTime.UtcNow;
                }
            }

            return await base.CreateAsync(inObject, cancellationToken);
        }
    }
}
