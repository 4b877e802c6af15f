/*
 * Extension methods meant to load related data for incident sequences after a read. The
 * single-sequence version is empty, so the list version only calls it for each element, and it
 * skips a null or empty list.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentSequence
{
    public static class RepositoryIncidentSequenceHelperFunctions
    {
        public static void CustomGetInclude(this RepoIncidentSequence inThis, IncidentManagerContext dbContext)
        {
        }

        public static void CustomGetInclude(this IList<RepoIncidentSequence> inThis, IncidentManagerContext dbContext)
        {
            if (inThis != null && inThis.Any())
            {
                foreach (RepoIncidentSequence rd in inThis)
                {
                    rd.CustomGetInclude(dbContext);
                }
            }
        }
    }
}
