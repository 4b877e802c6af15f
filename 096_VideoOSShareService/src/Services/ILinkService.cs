/*
 * Defines a source of links keyed by kind, either app or web.
 */
using System.Collections.Generic;

namespace VideoOS.ShareService.Services
{
    public enum AppLinkType
    {
        AppLink,
        WebLink
    }

    public interface ILinkService
    {
        IDictionary<AppLinkType, string> GetLinks();
    }
}
