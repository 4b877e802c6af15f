/*
 * Declares Create, which derives a Guid from a namespace Guid and any number of names.
 */
using System;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal interface ISha1GuidHashingCreator
    {
        Guid Create(Guid namespaceId, params string[] names);
    }
}
