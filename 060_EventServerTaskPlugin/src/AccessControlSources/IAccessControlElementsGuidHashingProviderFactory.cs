/*
 * Creates an element Guid hashing provider from install parameters, which are passed as a
 * dictionary from string to string.
 */
using System.Collections.Generic;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IAccessControlElementsGuidHashingProviderFactory
    {
        IAccessControlElementsGuidHashingProvider CreateAccessControlElementsGuidHashingProvider(Dictionary<string, string> installParameters);
    }
}
