/*
 * Adds an OrderBy or OrderByDescending on a property named at run time to an existing query. It
 * builds the call expression by hand, so the key type need not be known at compile time, and the
 * result stays a query for the same provider.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Sorting
{
    internal sealed class QueryableSort<TDbObject>
        where TDbObject : ARepoBaseEntity
    {
        public IQueryable<TDbObject> GetDynamicQueryWithExpressionTrees(IQueryable<TDbObject> source,
                                                                string propertyName,
                                                                ListSortDirection inSortOrder)
        {
            Type type = typeof(TDbObject);

            ParameterExpression parameter = Expression.Parameter(type, "p");
            MemberExpression property = Expression.Property(parameter, propertyName);
            // Gives the key selector p => p.Prop, whose return type is the property's type.
            LambdaExpression lambda = Expression.Lambda(Expression.MakeMemberAccess(parameter, property.Member),
                                                        parameter);

            // Queryable.OrderBy is generic over source and key types. For example, a string Name
            // property in descending order resolves to OrderByDescending<TDbObject, string>.
            Type[] types = new Type[] { type, property.Type };
            string methodName = (inSortOrder == ListSortDirection.Ascending) ? "OrderBy" : "OrderByDescending";
            MethodCallExpression methodCallExpression = Expression.Call(typeof(Queryable),
                                                                            methodName,
                                                                            types,
                                                                            source.Expression,
                                                                            Expression.Quote(lambda));

            // The source's own provider builds the new query, so nothing runs until it is
            // enumerated.
            return source.Provider.CreateQuery<TDbObject>(methodCallExpression);
        }
    }
}
