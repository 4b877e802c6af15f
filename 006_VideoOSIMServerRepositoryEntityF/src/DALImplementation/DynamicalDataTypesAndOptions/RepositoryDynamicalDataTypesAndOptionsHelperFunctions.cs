/*
 * Extension methods that give RepoDynamicalDataTypesAndOptions a CustomGetInclude hook. The list
 * overload calls the single-item overload for each element, and that overload leaves the entity
 * and context untouched.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DynamicalDataTypesAndOptions;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.DynamicalDataTypesAndOptions
{
    public static class RepositoryDynamicalDataTypesAndOptionsHelperFunctions
    {
        /// <summary>
        /// The empty body means neither this overload nor the list overload loads related data.
        /// </summary>
        public static void CustomGetInclude(this RepoDynamicalDataTypesAndOptions inThis, IncidentManagerContext dbContext)
        {

        }

        public static void CustomGetInclude(this IList<RepoDynamicalDataTypesAndOptions> inThis, IncidentManagerContext dbContext)
        {
            // The null check makes the call a no-op on a null list instead of throwing.
            if (inThis != null
                  && inThis.Any())
            {
                foreach (RepoDynamicalDataTypesAndOptions item in inThis)
                {
                    item.CustomGetInclude(dbContext);
                }
            }
        }
    }
}
