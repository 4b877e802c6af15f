/*
 * Builds a credentials provider for a given Version; both the argument and the result are
 * annotated non-null.
 */
using System;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IAccessControlCredentialsProviderFactory
    {
        [EventServerTaskPlugin.Annotations.NotNull]
        IAccessControlCredentialsProvider Create([EventServerTaskPlugin.Annotations.NotNull] Version version);
    }
}
