// Example host of the Service Channel services: it does what IIS/WCF does for them (opens the
// service classes on 127.0.0.1 with Mono's ServiceHost, or calls them directly where that cannot
// run) and what the batch scheduler does (runs the native batch jobs), printing what comes back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1;
using VideoOS.SCH.Services.Interfaces.Web;
using Native = VideoOS.SCH.Services.Interfaces.Native;

namespace SchHost
{
    internal static class Program
    {
        private const string BaseAddress = "http://127.0.0.1:8733/ServiceChannel/";
        /// <summary>
        /// Every host opened by Open, closed at the end of Main; empty when the services are called
        /// directly.
        /// </summary>
        private static readonly List<ServiceHost> Hosts = new List<ServiceHost>();

        /// <summary>
        /// With useWcf false this returns a plain instance. Otherwise it opens a BasicHttpBinding
        /// host for TService at the named address, records it, and returns a client channel to that
        /// same address, so every call goes through HTTP on the loopback. The constraint TService :
        /// T lets both paths return the contract type.
        /// </summary>
        private static T Open<TService, T>(string name, bool useWcf) where TService : T, new()
        {
            if (!useWcf)
            {
                return new TService();
            }
            var host = new ServiceHost(typeof(TService));
            host.AddServiceEndpoint(typeof(T), new BasicHttpBinding(), BaseAddress + name);
            host.Open();
            Hosts.Add(host);
            return new ChannelFactory<T>(new BasicHttpBinding(), BaseAddress + name).CreateChannel();
        }

        /// <summary>
        /// Formats the v1 OperationStatus, printing only the status (for example "Completed") when
        /// Errors is null or empty, and otherwise appending each error as number and description,
        /// joined by "; ".
        /// </summary>
        private static string Show(VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1.OperationStatus status)
        {
            return status.Status + (status.Errors == null || status.Errors.Length == 0 ? "" :
                   " errors: " + string.Join("; ", status.Errors.Select(e => e.ErrorNumber + " " + e.ErrorDescription)));
        }

        /// <summary>
        /// Same formatting for the unversioned OperationStatus type, which the watch calls that
        /// return a bare status give back.
        /// </summary>
        private static string Show(VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.OperationStatus status)
        {
            return status.Status + (status.Errors == null || status.Errors.Length == 0 ? "" :
                   " errors: " + string.Join("; ", status.Errors.Select(e => e.ErrorNumber + " " + e.ErrorDescription)));
        }

        /// <summary>
        /// An Alarm message whose Camera and Level items are what the match expressions added in
        /// Main compare against.
        /// </summary>
        private static SCHmessage Alarm(string camera, string level)
        {
            return new SCHmessage
            {
                MsgTypeName = "Alarm",
                DataItems = new[] { new SCHmessageDataItem { Key = "Camera", Value = camera }, new SCHmessageDataItem { Key = "Level", Value = level } }
            };
        }

        private static void Poll(ISCHMessageWatchManager watch, string name, string sessionID)
        {
            CheckForMessagesMsgOut result = watch.CheckForMessages(sessionID, 100, null);
            // A null Messages array prints as "none"; each message prints as its id, type and
            // {Key=Value, ...} items.
            Console.WriteLine("CheckForMessages " + name + ": " + Show(result.CurrentStatus) + ", messages: " +
                (result.Messages == null ? "none" : string.Join(", ", result.Messages.Select(m =>
                    m.MessageID + " " + m.MsgTypeName + " {" + string.Join(", ", m.DataItems.Select(d => d.Key + "=" + d.Value)) + "}"))));
        }

        private static int Main(string[] args)
        {
            // WCF hosting is the default; "--direct" calls the classes in process.
            bool useWcf = !args.Contains("--direct");
            ISCHMessageWatchManager watch;
            ISCHMessageCreatorManager creator;
            ISCHOperationInfoManager info;
            try
            {
                watch = Open<MessageWatchManager, ISCHMessageWatchManager>("MessageWatch", useWcf);
                creator = Open<MessageCreatorManager, ISCHMessageCreatorManager>("MessageCreator", useWcf);
                info = Open<OperationInfoManager, ISCHOperationInfoManager>("OperationInfo", useWcf);
            }
            catch (Exception ex)
            {
                // If any Open throws, all three services are replaced by in-process instances;
                // hosts opened before the failure stay in Hosts and are closed at the end.
                Console.WriteLine("ServiceHost could not be opened (" + ex.Message + "); calling the service classes directly.");
                useWcf = false;
                watch = new MessageWatchManager();
                creator = new MessageCreatorManager();
                info = new OperationInfoManager();
            }
            Console.WriteLine(useWcf ? "Services hosted at " + BaseAddress : "Services called in process.");

            GetAllMatchOperatorsMsgOut operators = info.GetAllMatchOperators(null);
            // Anything other than Completed ends the run here with exit code 1.
            if (operators.CurrentStatus.Status != OperationStatusEnum.Completed)
            {
                Console.WriteLine("GetAllMatchOperators: " + Show(operators.CurrentStatus));
                return 1;
            }
            Console.WriteLine("GetAllMatchOperators: " + Show(operators.CurrentStatus) + ", " + string.Join(", ", operators.MatchOperators.Select(o => o.Name)));

            BeginSessionMsgOut monitor = watch.BeginSession("Monitor", null);
            BeginSessionMsgOut door = watch.BeginSession("DoorPanel", null);
            Console.WriteLine("BeginSession Monitor: " + Show(monitor.CurrentStatus) + ", session " + monitor.SessionID + ", check every " + monitor.RecommendedMsgChkIntervalInMs + " ms");
            Console.WriteLine("BeginSession DoorPanel: " + Show(door.CurrentStatus) + ", session " + door.SessionID);
            // Shows the status returned for an invalid client name; no session from this call is
            // kept.
            Console.WriteLine("BeginSession with an empty client name: " + Show(watch.BeginSession("", null).CurrentStatus));

            Console.WriteLine("AddMessageWatch Monitor Alarm: " + Show(watch.AddMessageWatch(monitor.SessionID, "Alarm", null)));
            // Two items use known operators, and the third names 'near' so the printed status and
            // count show how a batch with one bad item is handled.
            AddMatchExpressionsMsgOut added = watch.AddMatchExpressions(new[]
            {
                new SCHwatchItem { SessionID = monitor.SessionID, MsgTypeName = "Alarm", MatchExpressions = new[] { new SCHmatchExpression { Data = new SCHmessageDataItem { Key = "Camera", Value = "cam" }, OperatorName = "startsWith" } } },
                new SCHwatchItem { SessionID = door.SessionID, MsgTypeName = "Alarm", MatchExpressions = new[] { new SCHmatchExpression { Data = new SCHmessageDataItem { Key = "Camera", Value = "door1" }, OperatorName = "equals" } } },
                new SCHwatchItem { SessionID = door.SessionID, MsgTypeName = "Alarm", MatchExpressions = new[] { new SCHmatchExpression { Data = new SCHmessageDataItem { Key = "Camera", Value = "x" }, OperatorName = "near" } } }
            }, null);
            Console.WriteLine("AddMatchExpressions (3 items, one with the unknown operator 'near'): " + Show(added.CurrentStatus) + ", watch items created: " + added.NoofExpressionsCreated);

            GetConnectedClientsMsgOut clients = info.GetConnectedClients(null);
            Console.WriteLine("GetConnectedClients: " + Show(clients.CurrentStatus) + ", " + string.Join(", ", clients.Clients.Select(c => c.ClientName)));

            // Camera values differ in case from the expressions "cam" and "door1", so what each
            // session receives depends on how the operators compare.
            CreateMessagesMsgOut created = creator.CreateMessages(new[] { Alarm("Cam12", "High"), Alarm("Door1", "Low"), Alarm("Lobby", "Low") }, null);
            Console.WriteLine("CreateMessages (3 alarms): " + Show(created.CurrentStatus) + ", session messages created: " + created.NoofSessionMessagesCreated);

            // Polled once before the indicator batch job runs and again after it, so the output
            // shows what the indicator update changes for a waiting client.
            Poll(watch, "Monitor before the indicator update", monitor.SessionID);
            Console.WriteLine("BatchJob.UpdateSessionMsgIndicator: " + Show(new Native.BatchJob().UpdateSessionMsgIndicator()));
            var indicator = new Native.Diagnostics().GetSessionMsgIndicatorData();
            Console.WriteLine("Diagnostics.GetSessionMsgIndicatorData: " + indicator.TotalMsgCount + " messages for " + indicator.SessionIdsWithMessages.Length + " sessions");
            Poll(watch, "Monitor", monitor.SessionID);
            Poll(watch, "DoorPanel", door.SessionID);
            // A repeat poll right after the previous one, showing what is returned for messages
            // that have already been fetched.
            Poll(watch, "Monitor again", monitor.SessionID);
            // Two invalid ids: a well-formed GUID with no session, then a string that does not
            // parse as a GUID.
            Poll(watch, "with an unknown session id", Guid.NewGuid().ToString());
            Poll(watch, "with a session id that is no guid", "session-1");

            Console.WriteLine("RemoveMatchExpressions Monitor: " + Show(watch.RemoveMatchExpressions(new[]
            {
                new SCHwatchItem { SessionID = monitor.SessionID, MsgTypeName = "Alarm", MatchExpressions = new[] { new SCHmatchExpression { Data = new SCHmessageDataItem { Key = "Camera", Value = "cam" }, OperatorName = "startsWith" } } }
            }, null)));
            Console.WriteLine("RemoveMessageWatch Monitor Alarm: " + Show(watch.RemoveMessageWatch(monitor.SessionID, "Alarm", null)));
            Console.WriteLine("ClearMessageWatchers DoorPanel: " + Show(watch.ClearMessageWatchers(door.SessionID, null)));

            int expiredSecs, messageSecs, registrationSecs, indicatorMs;
            bool indicatorUsed;
            // The out values are filled by the call, which runs before the concatenation reads
            // them.
            Console.WriteLine("BatchJob.GetBatchJobDefinitions: " + Show(new Native.BatchJob().GetBatchJobDefinitions(out expiredSecs, out messageSecs, out registrationSecs, out indicatorMs, out indicatorUsed))
                + ", sessions every " + expiredSecs + " s, messages every " + messageSecs + " s, indicator every " + indicatorMs + " ms (used: " + indicatorUsed + ")");

            BeginSessionMsgOut idle = watch.BeginSession("IdleClient", null);
            // Per the printed 3 s timeout, IdleClient is idle for about 4 s by the cleanup, while
            // Monitor, polled after 2 s, has been idle for only about 2 s.
            Console.WriteLine("BeginSession IdleClient: " + Show(idle.CurrentStatus) + "; waiting 4 s (session timeout 3 s), polling Monitor meanwhile");
            Thread.Sleep(2000);
            Poll(watch, "Monitor", monitor.SessionID);
            Thread.Sleep(2000);
            Console.WriteLine("BatchJob.SessionCleanup: " + Show(new Native.BatchJob().SessionCleanup()));
            Console.WriteLine("BatchJob.MessageCleanup: " + Show(new Native.BatchJob().MessageCleanup()));
            // Read after both cleanups, so the listed sessions and messages are what survived
            // them.
            var appData = new Native.Diagnostics().GetServerAppData(null);
            Console.WriteLine("Diagnostics.GetServerAppData: last message id " + appData.LastMessageID + ", messages " + appData.Messages.Length
                + ", sessions [" + string.Join(", ", appData.Sessions.Select(s => s.ClientName)) + "], batch jobs [" + string.Join("; ", appData.BatchJobStatusArray.Select(j => j.BatchJobID + ": " + j.LastJobMessage)) + "]");
            Console.WriteLine("EndSession Monitor: " + Show(watch.EndSession(monitor.SessionID, null)));
            // A second EndSession on the same id shows the status for a session that has already
            // ended.
            Console.WriteLine("EndSession Monitor again: " + Show(watch.EndSession(monitor.SessionID, null)));

            var diagnostics = new Native.Diagnostics().GetConfigSettings();
            // Only the storage type and SQL connection string settings are printed.
            Console.WriteLine("Diagnostics.GetConfigSettings: " + string.Join(", ", diagnostics.Where(kv => kv.Key == "AppDataStorageType" || kv.Key == "SQLServer.ConnectionString").Select(kv => kv.Key + "=" + kv.Value)));
            List<string> details;
            Console.WriteLine("Diagnostics.TestTextLogger: " + new Native.Diagnostics().TestTextLogger(out details) + " " + string.Join(" ", details));
            Console.WriteLine("Diagnostics.GetServerInfo: " + string.Join(", ", new Native.Diagnostics().GetServerInfo(null).Take(4).Select(kv => kv.Key + "=" + kv.Value)));
            Console.WriteLine("Diagnostics.GetIdentities: " + string.Join(", ", new Native.Diagnostics().GetIdentities(null).Where(kv => kv.Value != null).Select(kv => kv.Key + "=" + kv.Value)));
            Console.WriteLine("Diagnostics.GetAssemblyInfo: " + new Native.Diagnostics().GetAssemblyInfo().Count(a => a.Name.StartsWith("VideoOS.SCH")) + " Service Channel assemblies loaded");
            try
            {
                // Wrapped because this call may throw; the inner exception's message is printed
                // when there is one.
                Console.WriteLine("Diagnostics.GetProcessDetails: " + string.Join(", ", new Native.Diagnostics().GetProcessDetails().Take(3).Select(kv => kv.Key + "=" + kv.Value)));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Diagnostics.GetProcessDetails failed: " + ex.Message + " " + ex.InnerException?.Message);
            }
            Console.WriteLine("Diagnostics.Ping: " + new VideoOS.SCH.Services.Business.Components.Diagnostics().Ping("hello"));

            // The IXVOTEC service layer (part 124) keeps the same per-call context for its in-process callers.
            var caller = VideoOS.IXVOTEC.Services.NativeOperationUtil.GetClientInfo();
            // ServiceContext.Current is read only between this Create and the Delete below, so
            // calls that use it must stay between the two.
            VideoOS.IXVOTEC.Services.ServiceContext.Create(caller.IsAnonymous, caller.AuthenticationType, caller.UserName, caller.UserDomain,
                new VideoOS.IXVOTEC.Base.TextLogger("IxvotecServerLog", System.IO.Path.GetTempPath()), null, 0);
            // One error is logged so that the printed Errors list has an entry.
            VideoOS.IXVOTEC.Services.ServiceContext.Current.AddErrAndLog(-201000, "Session 42 not found.", VideoOS.IXVOTEC.Base.LogType.Internal);
            Console.WriteLine("IXVOTEC ServiceContext: caller " + (caller.IsAnonymous ? "anonymous" : caller.UserName) + " (" + caller.AuthenticationType + "), method "
                + VideoOS.IXVOTEC.Services.ServiceContext.Current.MethodName + ", errors: " + string.Join("; ", VideoOS.IXVOTEC.Services.ServiceContext.Current.Errors.Select(e => e.ErrorNumber + " " + e.ErrorDescription)));
            VideoOS.IXVOTEC.Services.ServiceContext.Delete();

            // Closes the WCF hosts; in direct mode the list is empty.
            foreach (ServiceHost host in Hosts)
            {
                host.Close();
            }
            return 0;
        }
    }
}
