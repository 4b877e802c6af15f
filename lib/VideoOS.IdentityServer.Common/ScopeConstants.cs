/*
 * Scope names used by client registrations. The recorder list also holds the management server
 * scope, so joining it with spaces gives one registration scope string covering both.
 */
using System.Collections.Generic;

namespace VideoOS.IdentityServer.Common
{
    /// <summary>The identity provider scopes each server's client registration asks for.</summary>
    public static class ScopeConstants
    {
        public const string ManagementServerScope = "managementserver";
        public const string RecorderScope = "recorder";

        public static readonly IReadOnlyList<string> ServerServiceScopes = new[] { ManagementServerScope };
        public static readonly IReadOnlyList<string> RecorderServiceScopes = new[] { ManagementServerScope, RecorderScope };
    }
}
