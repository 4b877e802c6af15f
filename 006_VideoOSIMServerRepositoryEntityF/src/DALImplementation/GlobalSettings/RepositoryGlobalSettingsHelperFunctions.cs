/*
 * Extension methods that load extra related data for RepoGlobalSettings entities after they are
 * read. The single-object version is empty, so the list version only walks the list calling it for
 * each element, and it skips a null or empty list.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.GlobalSettings;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.GlobalSettings
{
    public static class RepositoryGlobalSettingsHelperFunctions
    {
        public static void CustomGetInclude(this RepoGlobalSettings inThis, IncidentManagerContext dbContext)
        {
        }

        public static void CustomGetInclude(this IList<RepoGlobalSettings> inThis, IncidentManagerContext dbContext)
        {
            if (inThis != null && inThis.Any())
            {
                foreach (RepoGlobalSettings rd in inThis)
                {
                    rd.CustomGetInclude(dbContext);
                }
            }
        }
    }
}
