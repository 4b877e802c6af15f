using System;

namespace EventServerTaskPlugin.Annotations
{
    /// <summary>Marks a value that is never null (code-analysis hint only).</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.ReturnValue)]
    internal sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>Marks a value that may be null (code-analysis hint only).</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.ReturnValue)]
    internal sealed class CanBeNullAttribute : Attribute
    {
    }
}
