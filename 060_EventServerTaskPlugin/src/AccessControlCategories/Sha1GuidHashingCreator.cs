/*
 * Forwards a namespace GUID and names to GuidUtil.Create and returns its GUID without adding
 * checks of its own.
 */
using System;
using VideoOS.Platform.Util;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal class Sha1GuidHashingCreator : ISha1GuidHashingCreator
    {
        public Guid Create(Guid namespaceId, params string[] names)
        {
            return GuidUtil.Create(namespaceId, names);
        }
    }
}
