/*
 * Builds a predicate that is true when the named property equals the filter value converted to the
 * property's own type.
 */
using System;
using System.Linq.Expressions;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Filtering.Filters
{
    internal sealed class QueryableEqual<TDbObject> : QueryableBase<TDbObject>
        where TDbObject : ARepoBaseEntity
    {
        public override Expression<Func<TDbObject, bool>> GetFilteringExpression(string propertyName,
                                                                                 string val)
        {
            ParameterExpression param = ParameterExpression;
            MemberExpression memberExpression = GetMemberExpression(propertyName, param);

            // The string type is not forced here, so the constant carries the property's type and
            // Expression.Equal accepts both operands. A property type with no string converter
            // throws NotSupportedException.
            UnaryExpression valExpr = GetValueExpression(propertyName, val, param, false);

            return Expression.Lambda<Func<TDbObject, bool>>(
                        Expression.Equal(memberExpression,
                                  valExpr),
                param);
        }
    }
}
