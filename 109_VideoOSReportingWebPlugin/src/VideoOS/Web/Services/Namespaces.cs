/*
 * Holds the XML namespace URIs of seven XProtect web services, one constant each. They are
 * internal const, so only this assembly can use them, and each use is compiled in as a literal.
 */
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Web.Services.Protocols;

namespace VideoOS.Web.Services
{
    internal static class Namespaces
    {
        internal const string ServerCommandService = "http://videoos.net/2/XProtectCSServerCommand";
        internal const string RecorderCommandService = "http://videoos.net/2/XProtectCSRecorderCommand";
        internal const string RecorderStatusService = "http://videoos.net/2/XProtectCSRecorderStatus";
        internal const string RecorderStatusService2 = "http://videoos.net/2/XProtectCSRecorderStatus2";
        internal const string ServiceRegistrationService = "http://videoos.net/2/XProtectCSServiceRegistration";
        internal const string LogService = "http://videoos.net/2/XProtectLogService";
        internal const string AuthorizationService = "http://videoos.net/2/XProtectCSAuthorization";
    }
}
