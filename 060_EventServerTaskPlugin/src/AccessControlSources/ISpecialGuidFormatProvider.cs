/*
 * Checks whether a Guid is in special format and returns the special MD5 or SHA-1 format string
 * for it.
 */
using System;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface ISpecialGuidFormatProvider
    {
        bool IsSpecialFormat(Guid id);

        string GetSpecialMd5Format(Guid id);

        string GetSpecialSha1Format(Guid id);
    }
}
