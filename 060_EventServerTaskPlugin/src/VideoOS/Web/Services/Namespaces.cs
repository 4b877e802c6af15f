/*
 * Gathers the XML namespace strings for seven web services as constants. Because they are const,
 * each value is built into the code that uses it, so a change reaches that code only when it is
 * recompiled.
 */
namespace VideoOS.Web.Services
{
    internal static class Namespaces
    {
        internal const string ServerCommandService = "http://vendor.example/2/XProtectCSServerCommand";
        internal const string RecorderCommandService = "http://vendor.example/2/XProtectCSRecorderCommand";
        internal const string RecorderStatusService = "http://vendor.example/2/XProtectCSRecorderStatus";
        /// <summary>
        /// A separate string from RecorderStatusService, not an alias of it, so the two can be told
        /// apart.
        /// </summary>
        internal const string RecorderStatusService2 = "http://vendor.example/2/XProtectCSRecorderStatus2";
        internal const string ServiceRegistrationService = "http://vendor.example/2/XProtectCSServiceRegistration";
        internal const string LogService = "http://vendor.example/2/XProtectCSLog";
        internal const string AuthorizationService = "http://vendor.example/2/XProtectCSAuthorization";
    }
}
