/*
 * Builds a predicate p => p.Prop >= value, with the value text converted to the property's type.
 */
using System;
using System.Linq.Expressions;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Filtering.Filters
{
    internal sealed class QueryableGreaterThanOrEqual<TDbObject> : QueryableBase<TDbObject>
        where TDbObject : ARepoBaseEntity
    {
        public override Expression<Func<TDbObject, bool>> GetFilteringExpression(string propertyName, string val)
        {
            ParameterExpression param = ParameterExpression;
            MemberExpression memberExpression = GetMemberExpression(propertyName, param);

            // For an int property and "10", rows holding 10 or more pass and 9 does not.
            // Expression.GreaterThanOrEqual throws if the property type defines no such operator.
            UnaryExpression valExpr = GetValueExpression(propertyName, val, param, false);

            return Expression.Lambda<Func<TDbObject, bool>>(
                        Expression.GreaterThanOrEqual(memberExpression,
                                  valExpr),
                param);
        }
    }
}
