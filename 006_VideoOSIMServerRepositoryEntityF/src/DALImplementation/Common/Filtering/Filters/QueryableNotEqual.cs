/*
 * Builds a predicate that is true when the named property differs from the filter value converted
 * to the property's type.
 */
using System;
using System.Linq.Expressions;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Filtering.Filters
{
    internal sealed class QueryableNotEqual<TDbObject>  : QueryableBase<TDbObject>
        where TDbObject : ARepoBaseEntity
    {
        public override Expression<Func<TDbObject, bool>> GetFilteringExpression(string propertyName, string val)
        {
            ParameterExpression param = ParameterExpression;
            MemberExpression memberExpression = GetMemberExpression(propertyName, param);

            // The typed constant lets Expression.NotEqual compare like with like. For example, "5"
            // on an int property excludes only rows holding 5.
            UnaryExpression valExpr = GetValueExpression(propertyName, val, param, false);

            return Expression.Lambda<Func<TDbObject, bool>>(
                        Expression.NotEqual(memberExpression,
                                  valExpr),
                param);
        }
    }
}
