/*
 * Exposes a read-only dictionary from string to string of credentials to be migrated, annotated as
 * never null.
 */
using System.Collections.Generic;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IAccessControlCredentialsProvider
    {
        [EventServerTaskPlugin.Annotations.NotNull]
        IDictionary<string,string> AccessControlSystemCredentialsToBeMigrated { get; }
    }
}
