/*
 * Declares Create, which maps a single string to a Guid.
 */
using System;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal interface IMd5GuidHashingCreator
    {
        Guid Create(string value);
    }
}
