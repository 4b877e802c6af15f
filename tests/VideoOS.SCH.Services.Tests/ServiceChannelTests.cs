/*
 * Drives the SCH message service through its web service classes and its native batch job and
 * diagnostics classes, all working on the same in-memory application data. A client begins a
 * session and registers message watches, which match expressions can narrow. CreateMessages copies
 * each published message to every session whose watch it matches, and CheckForMessages hands those
 * messages out. Batch jobs delete expired sessions and messages no session waits for, while
 * Diagnostics exposes the stored data and settings. Since all tests share this data, parallel runs
 * are turned off, and each test uses its own client names and message types.
 */
using System;
using System.Linq;
using VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1;
using VideoOS.SCH.Services.DataAccess.Generic;
using VideoOS.SCH.Services.Interfaces.Web;
using Xunit;
using Contracts = VideoOS.SCH.Services.Business.Definitions.Custom.Contracts;
using Native = VideoOS.SCH.Services.Interfaces.Native;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VideoOS.SCH.Services.Tests
{
    /// <summary>
    /// The service classes as the WCF host creates them, on the in-memory application data.
    /// </summary>
    public class ServiceChannelTests
    {
        /// <summary>
        /// Sessions created through one manager are visible to the others.
        /// </summary>
        private readonly MessageWatchManager _watch = new MessageWatchManager();
        private readonly MessageCreatorManager _creator = new MessageCreatorManager();
        private readonly OperationInfoManager _info = new OperationInfoManager();

        private string Begin(string clientName)
        {
            // The call must complete, and the session id it returns identifies the client in every
            // later call.
            BeginSessionMsgOut result = _watch.BeginSession(clientName, null);
            Assert.Equal(OperationStatusEnum.Completed, result.CurrentStatus.Status);
            return result.SessionID;
        }

        private static SCHwatchItem Watch(string sessionID, string type, params (string key, string op, string value)[] expressions)
        {
            // A watch item without expressions carries an empty array.
            return new SCHwatchItem
            {
                SessionID = sessionID, MsgTypeName = type,
                MatchExpressions = expressions.Select(e => new SCHmatchExpression { Data = new SCHmessageDataItem { Key = e.key, Value = e.value }, OperatorName = e.op }).ToArray()
            };
        }

        private static SCHmessage Msg(string type, params (string key, string value)[] data)
        {
            return new SCHmessage { MsgTypeName = type, DataItems = data.Select(d => new SCHmessageDataItem { Key = d.key, Value = d.value }).ToArray() };
        }

        private SCHmessage[] Poll(string sessionID)
        {
            // Messages can be null, as for an unknown session, so an empty array is returned
            // instead.
            return _watch.CheckForMessages(sessionID, 0, null).Messages ?? new SCHmessage[0];
        }

        private static int[] ErrorNumbers(OperationStatus status)
        {
            return status.Errors.Select(e => e.ErrorNumber).ToArray();
        }

        [Fact]
        public void BeginAndEndSession_ListsTheClientUntilTheSessionEnds()
        {
            string session = Begin("Client-Begin");
            Assert.Contains("Client-Begin", _info.GetConnectedClients(null).Clients.Select(c => c.ClientName));

            Assert.Equal(OperationStatusEnum.Completed, _watch.EndSession(session, null).Status);
            Assert.DoesNotContain("Client-Begin", _info.GetConnectedClients(null).Clients.Select(c => c.ClientName));
            // Ending a session that has already ended fails with error -201002.
            OperationStatus again = _watch.EndSession(session, null);
            Assert.Equal(OperationStatusEnum.Failed, again.Status);
            Assert.Contains(-201002, ErrorNumbers(again));
        }

        [Fact]
        public void BeginSession_RejectsEmptyAndTooLongClientNames()
        {
            // An empty name and a 51-character name must each fail with no session id, a zero
            // check interval and only error -201003.
            foreach (string name in new[] { "", new string('c', 51) })
            {
                BeginSessionMsgOut result = _watch.BeginSession(name, null);
                Assert.Equal(OperationStatusEnum.Failed, result.CurrentStatus.Status);
                Assert.Null(result.SessionID);
                Assert.Equal(0, result.RecommendedMsgChkIntervalInMs);
                Assert.Equal(new[] { -201003 }, ErrorNumbers(result.CurrentStatus));
            }
        }

        [Fact]
        public void PublishedMessage_ReachesTheWatchingSessionOnce()
        {
            string session = Begin("Client-Publish");
            Assert.Equal(OperationStatusEnum.Completed, _watch.AddMessageWatch(session, "PubAlarm", null).Status);

            // Only the watched type counts: two messages are published, but one session message is
            // created.
            CreateMessagesMsgOut created = _creator.CreateMessages(new[] { Msg("PubAlarm", ("Camera", "Cam1")), Msg("OtherType", ("Camera", "Cam1")) }, null);
            Assert.Equal(1, created.NoofSessionMessagesCreated);

            SCHmessage received = Assert.Single(Poll(session));
            Assert.Equal("PubAlarm", received.MsgTypeName);
            Assert.Equal("Cam1", Assert.Single(received.DataItems).Value);
            // A second poll is empty, so each message is delivered only once.
            Assert.Empty(Poll(session));
        }

        [Fact]
        public void MatchExpressions_SelectTheMessagesOfEachSession()
        {
            string starts = Begin("Client-Starts"), equals = Begin("Client-Equals"), like = Begin("Client-Like"), all = Begin("Client-All");
            // All expressions in one item must match, and case is ignored. startsWith CAM matches
            // cam7, equals door1 with endsWith gh matches only the Door1 message whose Level is
            // High, and like obb matches the substring in Lobby.
            AddMatchExpressionsMsgOut added = _watch.AddMatchExpressions(new[]
            {
                Watch(starts, "MatchAlarm", ("Camera", "startsWith", "CAM")),
                Watch(equals, "MatchAlarm", ("Camera", "equals", "door1"), ("Level", "endsWith", "gh")),
                Watch(like, "MatchAlarm", ("Camera", "like", "obb")),
                Watch(all, "MatchAlarm")
            }, null);
            // 3 is the number of items that hold expressions, not the four expressions. The item
            // with no expressions is not counted, so that session then gets a plain message watch.
            Assert.Equal(3, added.NoofExpressionsCreated);
            _watch.AddMessageWatch(all, "MatchAlarm", null);

            _creator.CreateMessages(new[]
            {
                Msg("MatchAlarm", ("Camera", "cam7"), ("Level", "Low")),
                Msg("MatchAlarm", ("Camera", "Door1"), ("Level", "High")),
                Msg("MatchAlarm", ("Camera", "Door1"), ("Level", "Low")),
                Msg("MatchAlarm", ("Camera", "Lobby")),
                Msg("MatchAlarm", ("Zone", "North"))
            }, null);

            Assert.Equal(new[] { "cam7" }, Poll(starts).Select(m => m.DataItems[0].Value));
            Assert.Equal(new[] { "High" }, Poll(equals).SelectMany(m => m.DataItems).Where(d => d.Key == "Level").Select(d => d.Value));
            Assert.Equal(new[] { "Lobby" }, Poll(like).Select(m => m.DataItems[0].Value));
            // The plain watch receives all five messages, including the one without a Camera key
            // that no expression session gets.
            Assert.Equal(5, Poll(all).Length);
        }

        [Fact]
        public void AddMatchExpressions_RejectsAnUnknownOperator()
        {
            string session = Begin("Client-Operator");
            AddMatchExpressionsMsgOut added = _watch.AddMatchExpressions(new[] { Watch(session, "OpAlarm", ("Camera", "near", "x")) }, null);

            // An unknown operator creates nothing and gives -203003.
            Assert.Equal(0, added.NoofExpressionsCreated);
            Assert.Equal(new[] { -203003 }, ErrorNumbers(added.CurrentStatus));
            // These four operators, in this order, are the whole list the service reports.
            Assert.Equal(new[] { "equals", "startsWith", "endsWith", "like" }, _info.GetAllMatchOperators(null).MatchOperators.Select(o => o.Name));
        }

        [Fact]
        public void RemovedWatches_NoLongerReceiveMessages()
        {
            string session = Begin("Client-Remove");
            _watch.AddMatchExpressions(new[] { Watch(session, "RmA", ("Camera", "equals", "c1"), ("Level", "equals", "High")), Watch(session, "RmB"), Watch(session, "RmC") }, null);
            _watch.AddMessageWatch(session, "RmB", null);
            _watch.AddMessageWatch(session, "RmC", null);

            // Removing the Level expression leaves Camera equals c1, so the RmA message with Level
            // Low now matches.
            Assert.Equal(OperationStatusEnum.Completed, _watch.RemoveMatchExpressions(new[] { Watch(session, "RmA", ("Level", "equals", "High")) }, null).Status);
            Assert.Equal(OperationStatusEnum.Completed, _watch.RemoveMessageWatch(session, "RmB", null).Status);
            _creator.CreateMessages(new[] { Msg("RmA", ("Camera", "c1"), ("Level", "Low")), Msg("RmB", ("Camera", "c1")) }, null);
            // RmB is no longer watched, so only the RmA message arrives.
            Assert.Equal(new[] { "RmA" }, Poll(session).Select(m => m.MsgTypeName));

            Assert.Equal(OperationStatusEnum.Completed, _watch.ClearMessageWatchers(session, null).Status);
            // After clearing, no session in these tests watches RmA or RmC, so no session message
            // is created.
            Assert.Equal(0, _creator.CreateMessages(new[] { Msg("RmA", ("Camera", "c1")), Msg("RmC", ("Camera", "c1")) }, null).NoofSessionMessagesCreated);
        }

        [Fact]
        public void CheckForMessages_ReportsUnknownAndMalformedSessionIDs()
        {
            // A well-formed but unknown id fails with -201000 and no message array.
            CheckForMessagesMsgOut unknown = _watch.CheckForMessages(Guid.NewGuid().ToString(), 0, null);
            Assert.Equal(OperationStatusEnum.Failed, unknown.CurrentStatus.Status);
            Assert.Equal(new[] { -201000 }, ErrorNumbers(unknown.CurrentStatus));
            Assert.Null(unknown.Messages);

            // An id that is not a GUID gives -204001 instead.
            Assert.Equal(new[] { -204001 }, ErrorNumbers(_watch.CheckForMessages("session-1", 0, null).CurrentStatus));
        }

        [Fact]
        public void CreateMessages_SkipsInvalidMessagesAndRejectsDuplicateKeys()
        {
            string session = Begin("Client-Invalid");
            _watch.AddMessageWatch(session, "ValAlarm", null);
            // A 31-character type name and an empty value are skipped with one error each, and the
            // valid message is still created.
            CreateMessagesMsgOut created = _creator.CreateMessages(new[]
            {
                Msg(new string('t', 31), ("Camera", "c1")),
                Msg("ValAlarm", ("Camera", "")),
                Msg("ValAlarm", ("Camera", "c1"))
            }, null);
            Assert.Equal(1, created.NoofSessionMessagesCreated);
            Assert.Equal(new[] { -205004, -205001 }, ErrorNumbers(created.CurrentStatus));

            // A key repeated within one message fails the whole call with -204000.
            CreateMessagesMsgOut duplicate = _creator.CreateMessages(new[] { Msg("ValAlarm", ("Camera", "c1"), ("Camera", "c2")) }, null);
            Assert.Equal(OperationStatusEnum.Failed, duplicate.CurrentStatus.Status);
            Assert.Equal(new[] { -204000 }, ErrorNumbers(duplicate.CurrentStatus));
        }

        [Fact]
        public void CheckForMessages_ReportsAMessageTooBigForOneResponse()
        {
            string session = Begin("Client-Big");
            _watch.AddMessageWatch(session, "BigAlarm", null);
            // 60 items, each with a 25-character key and a 50-character value, make 60 × 75 = 4500
            // characters in one message, which the check reports as -205002.
            var data = Enumerable.Range(0, 60).Select(i => (("Key" + i).PadRight(25, 'k'), new string('v', 50))).ToArray();
            _creator.CreateMessages(new[] { Msg("BigAlarm", data) }, null);

            Assert.Equal(new[] { -205002 }, ErrorNumbers(_watch.CheckForMessages(session, 0, null).CurrentStatus));
        }

        [Fact]
        public void SessionCleanupJob_DeletesExpiredSessionsAndTheirWatches()
        {
            string expired = Begin("Client-Expired"), active = Begin("Client-Active");
            _watch.AddMessageWatch(expired, "ExpAlarm", null);
            // Setting the expire time one second in the past makes the next cleanup treat the
            // session as expired.
            GenericDataMgr.GetSessionDataMgr().SetSessionExpireTime(new[] { Guid.Parse(expired) }, DateTime.UtcNow.AddSeconds(-1));

            Contracts.OperationStatus status = new Native.BatchJob().SessionCleanup();

            // The native classes report through their own status type, where success is Successful
            // rather than Completed.
            Assert.Equal(Contracts.OperationStatusEnum.Successful, status.Status);
            var appData = new Native.Diagnostics().GetServerAppData(null);
            Assert.DoesNotContain(appData.Sessions, s => s.ID == expired);
            Assert.Contains(appData.Sessions, s => s.ID == active);
            Assert.DoesNotContain(appData.MessageWatchItems, w => w.SessionID == expired);
            // The job also records its outcome in the batch job status list.
            Assert.Contains(appData.BatchJobStatusArray, j => j.BatchJobID.EndsWith("_SessionCleanup") && j.LastJobMessage.StartsWith("Delete expired sessions OK."));
        }

        [Fact]
        public void MessageCleanupJob_DeletesMessagesNoSessionWaitsFor()
        {
            string session = Begin("Client-Cleanup");
            _watch.AddMessageWatch(session, "CleanAlarm", null);
            _creator.CreateMessages(new[] { Msg("CleanAlarm", ("Camera", "c1")) }, null);
            // Tests run one at a time, so the last message id belongs to the message just created.
            int lastID = new Native.Diagnostics().GetServerAppData(null).LastMessageID;
            // Ending the only watching session leaves no session waiting for that message.
            _watch.EndSession(session, null);

            Assert.Equal(Contracts.OperationStatusEnum.Successful, new Native.BatchJob().MessageCleanup().Status);
            Assert.DoesNotContain(new Native.Diagnostics().GetServerAppData(null).Messages, m => m.ID == lastID);
        }

        [Fact]
        public void UpdateSessionMsgIndicatorJob_ListsSessionsWithPendingMessages()
        {
            string session = Begin("Client-Indicator");
            _watch.AddMessageWatch(session, "IndAlarm", null);
            _creator.CreateMessages(new[] { Msg("IndAlarm", ("Camera", "c1")) }, null);

            Assert.Equal(Contracts.OperationStatusEnum.Successful, new Native.BatchJob().UpdateSessionMsgIndicator().Status);
            // The indicator job lists the session because a message is waiting for it.
            Assert.Contains(session, new Native.Diagnostics().GetSessionMsgIndicatorData().SessionIdsWithMessages);
        }

        [Fact]
        public void GetBatchJobDefinitions_ReadsTheIntervalsFromTheSettings()
        {
            int sessions, messages, registration, indicator;
            bool used;
            Assert.Equal(Contracts.OperationStatusEnum.Successful, new Native.BatchJob().GetBatchJobDefinitions(out sessions, out messages, out registration, out indicator, out used).Status);
            // The intervals the settings give, in the order of the out parameters.
            Assert.Equal(new[] { 60, 60, 300, 500 }, new[] { sessions, messages, registration, indicator });
            Assert.False(used);
        }

        [Fact]
        public void Diagnostics_ReportSettingsWithTheSqlPasswordMaskedAndTestTheLogger()
        {
            var settings = new Native.Diagnostics().GetConfigSettings().ToDictionary(kv => kv.Key, kv => kv.Value);
            Assert.Equal("InMemory", settings["AppDataStorageType"]);
            // The connection string comes back with its password replaced by asterisks.
            Assert.Contains("Password=********", settings["SQLServer.ConnectionString"]);

            System.Collections.Generic.List<string> details;
            Assert.True(new Native.Diagnostics().TestTextLogger(out details));
            // ServerName is expected to be the local machine name.
            Assert.Contains(new Native.Diagnostics().GetServerInfo(null), kv => kv.Key == "ServerName" && kv.Value == Environment.MachineName);
        }
    }
}
