/*
 * Marker attribute with no members, allowed on methods, parameters, properties, delegates and
 * fields.
 */
namespace VideoOS.IM.Server.Service.Annotations
{
    using System;

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class NotNullAttribute : Attribute { }
}
