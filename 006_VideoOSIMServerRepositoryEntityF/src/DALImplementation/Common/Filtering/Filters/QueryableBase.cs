/*
 * Shared helpers for building single-property filter predicates over an entity type. Derived
 * filters take one parameter p, read the named property from it, and turn the filter's text value
 * into a typed constant to compare against. Subclasses supply the comparison in
 * GetFilteringExpression and must pass the same parameter instance to both the member access and
 * the lambda.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Filtering.Filters
{
    internal abstract class QueryableBase<TDbObject>
            where TDbObject : ARepoBaseEntity
    {
        public abstract Expression<Func<TDbObject, bool>> GetFilteringExpression(string propertyName,
                                                                                        string val);
        /// <summary>
        /// Returns a new parameter on every read, so callers read it once and reuse it; otherwise
        /// the lambda would refer to a parameter it does not declare.
        /// </summary>
        protected ParameterExpression ParameterExpression
        {
            get { return Expression.Parameter(typeof(TDbObject), "p"); }
        }

        protected MemberExpression GetMemberExpression(string propertyName,
                                                                ParameterExpression parameterExpression)
        {
            return Expression.Property(parameterExpression, propertyName);
        }

        protected UnaryExpression GetValueExpression(string propertyName, string val,
                                                     ParameterExpression param, bool inForceString = false)
        {
            // Expression.Property throws ArgumentException when the entity has no property of that
            // name.
            Type propType = ((System.Reflection.PropertyInfo)Expression.Property(param, propertyName).Member).PropertyType;

            if (inForceString)
            {
                propType = typeof(string);
            }

            TypeConverter converter = TypeDescriptor.GetConverter(propType);

            if (!converter.CanConvertFrom(typeof(string)))
            {
                throw new NotSupportedException();
            }

            // The cast gives the constant exactly the property's type, which the equality and
            // ordering expression factories need for both operands. For example, an int? property
            // with "42" yields the int 42 converted to int?.
            UnaryExpression valExpr = Expression.Convert(
                        Expression.Constant(converter.ConvertFromInvariantString(val)),
                        propType);

            return valExpr;
        }
    }
}
