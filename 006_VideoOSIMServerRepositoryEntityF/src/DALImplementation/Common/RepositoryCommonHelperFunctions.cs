/*
 * Runs a per-entity include step after loading. The single-entity overload checks the runtime type
 * and forwards only RepoIncident instances to their own CustomGetInclude. The list overload walks
 * the list and calls the single-entity overload for each item with the same context.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common
{
    public class RepositoryCommonHelperFunctions
    {
        public static void CustomGetInclude(ARepoBaseEntity inThis, IncidentManagerContext dbContext)
        {
            if (inThis != null)
            {
                // The exact type comparison skips subclasses of RepoIncident, and any other entity
                // type is left unchanged.
                if (typeof(RepoIncident) == inThis.GetType())
                {
                    (inThis as RepoIncident).CustomGetInclude(dbContext);
                }
            }

        }

        public static void CustomGetInclude(List<ARepoBaseEntity> inThis, IncidentManagerContext dbContext)
        {
            if (inThis != null
                  && inThis.Any())
            {
                foreach (ARepoBaseEntity item in inThis)
                {
                    CustomGetInclude(item, dbContext);
                }
            }
        }
    }
}
