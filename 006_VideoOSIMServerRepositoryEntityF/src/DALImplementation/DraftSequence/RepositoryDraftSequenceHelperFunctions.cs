/*
 * Extension methods that give draft sequences a CustomGetInclude hook. The single-item version has
 * an empty body, so the list version just enumerates the items and calls it on each.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DraftSequence;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.DraftSequence
{
    public static class RepositoryDraftSequenceHelperFunctions
    {
        public static void CustomGetInclude(this RepoDraftSequence inThis, IncidentManagerContext dbContext)
        {

        }

        public static void CustomGetInclude(this IList<RepoDraftSequence> inThis, IncidentManagerContext dbContext)
        {
            // A null or empty list is skipped rather than enumerated, so calling on null does not
            // throw.
            if (inThis != null
                  && inThis.Any())
            {
                foreach (RepoDraftSequence item in inThis)
                {
                    item.CustomGetInclude(dbContext);
                }
            }
        }
    }
}
