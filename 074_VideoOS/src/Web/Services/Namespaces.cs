/*
 * Collects the XML namespace strings of the web service contracts as compile-time constants,
 * visible only inside this assembly.
 */
namespace VideoOS.Web.Services
{
    internal static class Namespaces
    {
        internal const string ServerCommandService = "http://videoos.net/2/XProtectCSServerCommand";
        internal const string RecorderCommandService = "http://videoos.net/2/XProtectCSRecorderCommand";
        internal const string RecorderStatusService = "http://videoos.net/2/XProtectCSRecorderStatus";
        internal const string RecorderStatusService2 = "http://videoos.net/2/XProtectCSRecorderStatus2";
        /// <summary>
        /// Equals the namespace written as literals on the service registration interface. The two
        /// are not linked, so a change must be made in both places.
        /// </summary>
        internal const string ServiceRegistrationService = "http://videoos.net/2/XProtectCSServiceRegistration";
        internal const string LogService = "http://videoos.net/2/XProtectLogService";
        internal const string AuthorizationService = "http://videoos.net/2/XProtectCSAuthorization";
    }
}
