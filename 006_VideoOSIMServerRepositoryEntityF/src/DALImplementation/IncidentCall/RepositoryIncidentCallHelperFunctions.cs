/*
 * Extension methods meant to load related data for incident calls after a read. The single-call
 * version is empty, so the list version just calls it for each element, and it skips a null or
 * empty list.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentCall;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentCall
{
    public static class RepositoryIncidentCallHelperFunctions
    {
        public static void CustomGetInclude(this RepoIncidentCall inThis, IncidentManagerContext dbContext)
        {
        }

        public static void CustomGetInclude(this IList<RepoIncidentCall> inThis, IncidentManagerContext dbContext)
        {
            if (inThis != null && inThis.Any())
            {
                foreach (RepoIncidentCall rd in inThis)
                {
                    rd.CustomGetInclude(dbContext);
                }
            }
        }
    }
}
