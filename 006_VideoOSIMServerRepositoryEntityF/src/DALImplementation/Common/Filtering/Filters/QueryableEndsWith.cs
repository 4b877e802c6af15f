/*
 * Builds a predicate that is true when the text form of the named property ends with the filter
 * value.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Filtering.Filters
{
    internal sealed class QueryableEndsWith<TDbObject>  : QueryableBase<TDbObject>
        where TDbObject : ARepoBaseEntity
    {
        public override Expression<Func<TDbObject, bool>> GetFilteringExpression(string propertyName,
                                                                                 string val)
        {
            // Read once so the member access and the lambda share one parameter.
            ParameterExpression param = ParameterExpression;
            MemberExpression memberExpression = GetMemberExpression(propertyName, param);

            // The value is forced to string because string.EndsWith takes a string, whatever the
            // property's own type.
            UnaryExpression valExpr = GetValueExpression(propertyName, val, param, true);
            MethodInfo method = typeof(string).GetMethod("EndsWith", new[] { typeof(string) });
            MethodInfo method2 = typeof(object).GetMethod("ToString");

            // Produces p => p.Prop.ToString().EndsWith(val); for example, a property holding
            // "Camera 12" matches "12" but not "Cam".
            return Expression.Lambda<Func<TDbObject, bool>>(
                        Expression.Call(
                            Expression.Call(memberExpression, method2),
                            method,
                            valExpr),
                param);
        }
    }
}
