/*
 * Implements IIntercommunicationCommandAgent by forwarding report requests to an
 * IntercommunicationCommandAgent service client, which each wrapper creates once in its
 * constructor.
 */
using System;
using VideoOS.Reporting.Web.Plugin.Communication;
using VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication;

namespace VideoOS.Reporting.Web.Plugin.Business.Alarm
{
    public class IntercommunicationCommandAgentWrapper : IIntercommunicationCommandAgent
    {
        private global::VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.IntercommunicationCommandAgent _agent;

        public IntercommunicationCommandAgentWrapper()
        {
            _agent = new global::VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication.IntercommunicationCommandAgent();
        }

        public IntercommunicationReport GenerateReport(string serverAddress, string token, string culture, TimeZoneInfo timeZone, Guid wcfSessionId, IntercommunicationReportRequest request)
        {
            // All six arguments pass through unchanged, and the result or any exception comes
            // straight from the service client with no handling here.
            return _agent.GenerateReport(serverAddress, token, culture, timeZone, wcfSessionId, request);
        }
    }
}
