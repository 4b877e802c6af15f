/*
 * Extension methods that explicitly load an incident's SequencesList collection from the database
 * through the given context, either for one incident or for each incident in a list. A null
 * incident is skipped, and so is a null or empty list.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Draft;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Incident
{
    public static class RepositoryIncidentHelperFunctions
    {
        public static void CustomGetInclude(this RepoIncident inThis, IncidentManagerContext dbContext)
        {
            if (inThis != null)
            {
                // It's required to get the Full Included objects so that we get all the data for it
                dbContext.Entry(inThis)
                    .Collection(o => o.SequencesList)
                    .Load();
            }
        }

        public static void CustomGetInclude(this IList<RepoIncident> inThis, IncidentManagerContext dbContext)
        {
            if (inThis != null && inThis.Any())
            {
                foreach (RepoIncident rd in inThis)
                {
                    // Each call runs its own synchronous load, so a list of N incidents costs N
                    // separate round trips to the database.
                    rd.CustomGetInclude(dbContext);
                }
            }
        }
    }
}
