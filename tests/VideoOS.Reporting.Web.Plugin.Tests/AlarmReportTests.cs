/*
 * Checks how AlarmDataLayer turns one event server report into servers, sub-reports, history and
 * summary rows, and how it turns the server's failures into the plug-in's exceptions. Every
 * AlarmDataLayer call is handed a local IIntercommunicationCommandAgent that counts its requests
 * and returns whatever its Answer delegate gives. The first test shows that a report is fetched
 * once per session id and reused until ClearReportCache drops it.
 */
using System;
using System.Linq;
using System.ServiceModel;
using VideoOS.Reporting.Web.Plugin.Alarm;
using VideoOS.Reporting.Web.Plugin.Business.Alarm;
using VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication;
using Xunit;

namespace VideoOS.Reporting.Web.Plugin.Tests
{
    public class AlarmReportTests
    {
        /// <summary>The event server's side: hands back one report, or fails the way it is told to.</summary>
        private class EventServer : IIntercommunicationCommandAgent
        {
            /// <summary>
            /// Counts GenerateReport calls; the first test reads it to show that four readers share
            /// one request.
            /// </summary>
            public int Requests;
            public IntercommunicationReportRequest LastRequest;
            /// <summary>
            /// Called on every request, so a test can return a report, return null or throw.
            /// </summary>
            public Func<IntercommunicationReport> Answer;

            public IntercommunicationReport GenerateReport(string serverAddress, string token, string culture, TimeZoneInfo timeZone, Guid wcfSessionId, IntercommunicationReportRequest request)
            {
                Requests++;
                LastRequest = request;
                return Answer();
            }
        }

        /// <summary>
        /// Random ids shared by Report() and the assertions; the layer looks results up by id, not
        /// by name.
        /// </summary>
        private static readonly Guid Category = Guid.NewGuid();
        private static readonly Guid ResponseTimes = Guid.NewGuid();

        /// <summary>
        /// Builds a new report on each call: Category has one time point and an empty summary
        /// series, and ResponseTimes has one summary point at step key 1 with step size 60.
        /// </summary>
        private static IntercommunicationReport Report() => new IntercommunicationReport
        {
            Servers = new[] { new IntercommunicationReportServer { Name = "Event server", Included = true, State = "OK" } },
            DateTimeResults = new[] { new IntercommunicationReportDateTimeResult { Id = Category, Name = "Intrusion", Data = new[] { new IntercommunicationReportDateTimeResultData { Key = new DateTime(2026, 1, 1), Value = 4 } } } },
            DoubleResults = new[]
            {
                new IntercommunicationReportDoubleResult { Id = Category, Name = "Intrusion", StepSize = 60, Data = new IntercommunicationReportDoubleResultData[0] },
                new IntercommunicationReportDoubleResult { Id = ResponseTimes, Name = "Response", StepSize = 60, Data = new[] { new IntercommunicationReportDoubleResultData { Key = 1, Value = 12.5 } } }
            }
        };

        /// <summary>
        /// The first test expects report type "Category" and interval 7 on the request the agent
        /// receives.
        /// </summary>
        private static AlarmDataParameters Parameters(Guid session, string token = "token") =>
            new AlarmDataParameters(session, "Category", 7, "http://127.0.0.1:22331/", token, "en-US", TimeZoneInfo.Utc, Guid.Empty);

        [Fact]
        public void One_event_server_report_gives_the_servers_sub_reports_history_and_summary_of_a_session()
        {
            var server = new EventServer { Answer = Report };
            var session = Guid.NewGuid();

            var servers = AlarmDataLayer.GetServers(Parameters(session), server);
            var subReports = AlarmDataLayer.GetAlarmSubReports(Parameters(session), server);
            var history = AlarmDataLayer.GetHistoryData(Category, Parameters(session), server);
            // The step size passed here must equal the result's StepSize of 60; the same call with
            // 30 is expected to throw InvalidParameterException.
            var summary = AlarmDataLayer.GetSummaryData(ResponseTimes, 60, Parameters(session), server);

            Assert.Equal(("Event server", true, "OK"), (servers.Single().Name, servers.Single().Included, servers.Single().StateField));
            Assert.Equal(new[] { "Intrusion", "Response" }, subReports.Select(s => s.Name));
            Assert.Equal((new DateTime(2026, 1, 1), 4d), (history.Single().Time, history.Single().Value));
            Assert.Equal((1d, 12.5), (summary.Single().SummaryStep, summary.Single().Value));
            // Four reads on one session made a single request, so the report is cached per session
            // id.
            Assert.Equal(1, server.Requests);
            Assert.Equal(("Category", 7), (server.LastRequest.ReportType, server.LastRequest.Interval));
            Assert.Throws<InvalidParameterException>(() => AlarmDataLayer.GetSummaryData(ResponseTimes, 30, Parameters(session), server));

            // Once this session's entry is cleared, the next read fetches again and the count
            // reaches 2.
            AlarmDataLayer.ClearReportCache(session);
            AlarmDataLayer.GetServers(Parameters(session), server);
            Assert.Equal(2, server.Requests);
        }

        [Fact]
        public void Event_server_failures_become_the_plug_in_exceptions()
        {
            // Each failure runs on a new session id, so no cached report can answer in place of
            // the failing agent.
            Exception Failure(Exception thrown) => Record.Exception(() =>
                AlarmDataLayer.GetServers(Parameters(Guid.NewGuid()), new EventServer { Answer = () => throw thrown }));

            FaultException<IntercommunicationServiceFault> Fault(IntercommunicationFaultType type) =>
                new FaultException<IntercommunicationServiceFault>(new IntercommunicationServiceFault { ErrorReason = type });

            Assert.IsType<InvalidTokenException>(Failure(Fault(IntercommunicationFaultType.InvalidToken)));
            Assert.IsType<UnauthorizedAccessException>(Failure(Fault(IntercommunicationFaultType.Unauthorized)));
            Assert.IsType<InvalidTimeoutException>(Failure(Fault(IntercommunicationFaultType.InvalidTimeout)));
            // InvalidRequest has no exception of its own and is expected to surface as
            // UnknownErrorException.
            Assert.IsType<UnknownErrorException>(Failure(Fault(IntercommunicationFaultType.InvalidRequest)));
            // IsType checks the exact type, so a plain CommunicationException is expected rather
            // than the EndpointNotFoundException the agent threw.
            Assert.IsType<CommunicationException>(Failure(new EndpointNotFoundException()));
            // A null report counts as an unknown error.
            Assert.IsType<UnknownErrorException>(Record.Exception(() => AlarmDataLayer.GetServers(Parameters(Guid.NewGuid()), new EventServer { Answer = () => null })));
            Assert.IsType<InvalidParameterException>(Record.Exception(() => AlarmDataLayer.GetServers(Parameters(Guid.NewGuid(), token: ""), new EventServer { Answer = Report })));
        }
    }
}
