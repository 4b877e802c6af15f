/*
 * Marker attribute with no members, allowed on methods and parameters.
 */
using System;

// ReSharper disable once CheckNamespace
namespace VideoOS.IM.Server.Service.Annotations
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute
    {
    }
}
