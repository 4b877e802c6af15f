/*
 * Extension methods meant to load related data for activity log entries after a read. The
 * single-entry version is empty, so the list version only calls it for each element in turn,
 * skipping a null or empty list without error.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentActivityLog;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentActivityLog
{
    public static class RepositoryIncidentActivityLogHelperFunctions
    {
        public static void CustomGetInclude(this RepoIncidentActivityLog inThis, IncidentManagerContext dbContext)
        {
        }

        public static void CustomGetInclude(this IList<RepoIncidentActivityLog> inThis, IncidentManagerContext dbContext)
        {
            if (inThis != null && inThis.Any())
            {
                foreach (RepoIncidentActivityLog rd in inThis)
                {
                    rd.CustomGetInclude(dbContext);
                }
            }
        }
    }
}
