/*
 * Applies one RepositoryFilter to an entity query. It looks up a predicate builder by filter type,
 * adds the resulting Where clause, and then optionally orders by the same property. The builders
 * and the sorter hold no state and live in static fields, so each closed generic type shares one
 * instance of each across all calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using VideoOS.IM.Common.GlobalDefinitions.Enums.Filtering;
using VideoOS.IM.Common.GlobalDefinitions.Enums.Sorting;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Filtering.Filters;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Sorting;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Filters;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Filtering
{
    internal sealed class RepositoryFilteringManager<TDbObject>
           where TDbObject : ARepoBaseEntity
    {
        /// <summary>
        /// One builder per supported filter type. A filter type missing from this table is skipped
        /// silently rather than rejected.
        /// </summary>
        private static readonly Dictionary<EFilterTypes, QueryableBase<TDbObject>> FilterExpressions =
            new Dictionary<EFilterTypes, QueryableBase<TDbObject>>
            {
                { EFilterTypes.CONTAINS, new QueryableContains<TDbObject>() },
                { EFilterTypes.ENDS_WITH, new QueryableEndsWith<TDbObject>() },
                { EFilterTypes.EQUAL, new QueryableEqual<TDbObject>() },
                { EFilterTypes.STARTS_WITH, new QueryableStartsWith<TDbObject>() },
                { EFilterTypes.NOT_EQUAL, new QueryableNotEqual<TDbObject>() },
                { EFilterTypes.LESS_THEN_OR_EQUAL, new QueryableLessThanOrEqual<TDbObject>() },
                { EFilterTypes.GREATER_THEN_OR_EQUAL, new QueryableGreaterThanOrEqual<TDbObject>() }
            };

        private static readonly QueryableSort<TDbObject> SortExpression = new QueryableSort<TDbObject>();

        /// <summary>
        /// The query is both written back through the ref parameter and returned, so callers may
        /// use either. With a null filter it comes back unchanged.
        /// </summary>
        internal static IQueryable<TDbObject> ApplyGlobalGeneralPropertyFilter(ref IQueryable<TDbObject> inQueryable,
                                                                        RepositoryFilter itemF)
        {
            if (itemF == null)
            {
                return inQueryable;
            }

            // Filtering is added before sorting, so the ordering is the last operator on the
            // query. Errors from a builder, such as an unknown property name or a value its
            // converter cannot read, propagate to the caller.
            if (itemF.ApplyFilter &&
                FilterExpressions.TryGetValue(itemF.FilterType, out QueryableBase<TDbObject> filterExpression))
            {
                Expression<Func<TDbObject, bool>> myLambda = filterExpression.GetFilteringExpression(
                                                                                        itemF.PropName,
                                                                                        itemF.FilterValue);

                //apply filter
                inQueryable = inQueryable.Where(myLambda);
            }

            if (itemF.ApplySort)
            {
                // Only ASCENDING sorts ascending; every other sort type falls back to descending.
                ListSortDirection sortOrder = (itemF.SortType == ESortTypes.ASCENDING) ? ListSortDirection.Ascending : ListSortDirection.Descending;
                inQueryable = SortExpression.GetDynamicQueryWithExpressionTrees(inQueryable, itemF.PropName, sortOrder);
            }

            return inQueryable;
        }
    }
}
