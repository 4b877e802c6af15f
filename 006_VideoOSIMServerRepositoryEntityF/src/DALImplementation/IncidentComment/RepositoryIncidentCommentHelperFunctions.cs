/*
 * Extension methods meant to load related data for incident comments after a read. The
 * single-comment version is empty, so the list version only calls it for each element in turn, and
 * it skips a null or empty list.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentComment
{
    public static class RepositoryIncidentCommentHelperFunctions
    {
        public static void CustomGetInclude(this RepoIncidentComment inThis, IncidentManagerContext dbContext)
        {
        }

        public static void CustomGetInclude(this IList<RepoIncidentComment> inThis, IncidentManagerContext dbContext)
        {
            if (inThis != null && inThis.Any())
            {
                foreach (RepoIncidentComment rd in inThis)
                {
                    rd.CustomGetInclude(dbContext);
                }
            }
        }
    }
}
