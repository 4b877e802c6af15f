/*
 * Tests the live data-collection manager against a local HTTP listener that speaks gRPC-Web. Each
 * request body is stripped of its 5-byte frame header and logged with its path and Authorization
 * header. The listener answers with a protobuf data frame followed by a trailer frame carrying
 * grpc-status 0. The manager gets its token from FixedTokenCache, so every call should carry that
 * token as a Bearer header. The tests check the id, alive, category and counter-value calls, and a
 * rule-configuration update sent as a single request.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using VideoOS.DataCollector.Service.Grpc;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.Server.Webservice.Shared.DataCollectorService;
using Xunit;
using Contracts = VideoOS.WebService.Common.DataCollectorService;

namespace VideoOS.Server.Webservice.Shared.Tests
{
    public class LiveDataCollectionManagerTests
    {
        /// <summary>
        /// RefreshToken always returns the same token object and never contacts an issuer.
        /// </summary>
        private class FixedTokenCache : ITokenCache
        {
            public Task<JwtSecurityToken> RefreshToken(CancellationToken cancellationToken = default(CancellationToken)) =>
                Task.FromResult(new JwtSecurityToken("eyJhbGciOiJub25lIn0.eyJzdWIiOiJyZXBvcnQifQ."));

            public void Dispose()
            {
            }
        }

        /// <summary>A data collector answering gRPC-Web calls on the collector's port 7609 of this machine.</summary>
        private sealed class DataCollector : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public readonly List<(string Path, string Authorization, byte[] Body)> Calls = new List<(string, string, byte[])>();

            public DataCollector(Func<string, byte[], IMessage> answer)
            {
                _listener.Prefixes.Add("http://127.0.0.1:7609/");
                _listener.Start();
                // A single background loop serves requests one at a time until the listener is
                // closed.
                Task.Run(() =>
                {
                    while (_listener.IsListening)
                    {
                        HttpListenerContext context;
                        // Closing the listener from Dispose makes GetContext throw
                        // HttpListenerException, which ends the loop.
                        try { context = _listener.GetContext(); } catch (HttpListenerException) { return; }
                        var request = new MemoryStream();
                        context.Request.InputStream.CopyTo(request);
                        // The first 5 bytes are the gRPC-Web frame header (1 flag byte and a
                        // 4-byte length), so this works only when the request holds a single
                        // frame.
                        var body = request.ToArray().Skip(5).ToArray();
                        Calls.Add((context.Request.Url.AbsolutePath, context.Request.Headers["Authorization"], body));
                        var reply = new MemoryStream();
                        // Flag 0x00 marks a data frame that carries the serialized answer message.
                        WriteFrame(reply, 0x00, answer(context.Request.Url.AbsolutePath, body).ToByteArray());
                        // Flag 0x80 marks the gRPC-Web trailer frame, and grpc-status 0 reports
                        // success.
                        WriteFrame(reply, 0x80, Encoding.ASCII.GetBytes("grpc-status: 0\r\n"));
                        context.Response.ContentType = "application/grpc-web+proto";
                        context.Response.ContentLength64 = reply.Length;
                        context.Response.OutputStream.Write(reply.ToArray(), 0, (int)reply.Length);
                        context.Response.Close();
                    }
                });
            }

            private static void WriteFrame(Stream stream, byte flag, byte[] data)
            {
                stream.WriteByte(flag);
                // The length is written big-endian in 4 bytes: 300 becomes 00 00 01 2C.
                stream.Write(new[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length }, 0, 4);
                stream.Write(data, 0, data.Length);
            }

            /// <summary>
            /// Closing the listener stops the background loop and frees the port for the next test.
            /// </summary>
            public void Dispose() => _listener.Close();
        }

        private static ILiveDataCollectionManager Manager() => LiveDataCollectionManagerFactory.CreateInstance("127.0.0.1", false, new FixedTokenCache());

        [Fact]
        public void Id_alive_categories_and_values_come_from_the_collector_with_the_bearer_token()
        {
            var collected = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            using (var collector = new DataCollector((path, body) =>
            {
                // The gRPC method name is the last segment of the path, after the service name.
                switch (path.Substring(path.LastIndexOf('/') + 1))
                {
                    case "GetDataCollectorId": return new Int32Value { Value = 17 };
                    case "IsAlive": return new BoolValue { Value = true };
                    case "GetPerformanceCategories": return new GetPerformanceCategoriesReply { Values = { "Processor", "Memory" } };
                    default:
                        // The default branch serves GetPerformanceCounterValues and echoes the
                        // requested names, so the reply shows that the manager forwarded them.
                        var asked = GetPerformanceCounterValuesRequest.Parser.ParseFrom(body);
                        return new GetPerformanceCounterValuesReply { Values = { new PerformanceCounterValue { CategoryName = asked.CategoryName, CounterName = asked.CounterName, InstanceName = asked.InstanceName, CalculatedValue = 37.5f, RawValue = 375, CollectionTime = Timestamp.FromDateTime(collected) } } };
                }
            }))
            using (var manager = Manager())
            {
                Assert.Equal(17, manager.GetDataCollectorId().Result);
                Assert.True(manager.IsAlive().Result);
                Assert.Equal(new[] { "Processor", "Memory" }, manager.GetPerformanceCategories());
                var value = manager.GetPerformanceCounterValues("Processor", "% Processor Time", "_Total", 5).Single();

                Assert.Equal(("Processor", "% Processor Time", "_Total", 37.5f, 375L, collected),
                    (value.CategoryName, value.CounterName, value.InstanceName, value.CalculatedValue, value.RawValue, value.CollectionTime));
                // Every recorded call must carry "Bearer " followed by the cached token.
                Assert.All(collector.Calls, call => Assert.Equal("Bearer eyJhbGciOiJub25lIn0.eyJzdWIiOiJyZXBvcnQifQ.", call.Authorization));
                // The first call goes to GetDataCollectorId under the fully qualified
                // LiveDataCollectorService path.
                Assert.Equal("/VideoOS.DataCollector.Service.Grpc.LiveDataCollectorService/GetDataCollectorId", collector.Calls[0].Path);
            }
        }

        [Fact]
        public void Rule_updates_are_sent_in_one_call_with_a_missing_counter_path_as_empty()
        {
            // Every call is answered with Empty, because only the request body matters here.
            using (var collector = new DataCollector((path, body) => new Empty()))
            using (var manager = Manager())
            {
                manager.PostUpdatedCounterStateRuleConfigurations(new[]
                {
                    new Contracts.CounterStateRulesConfigurationUpdate { Deleted = true, RuleConfig = new Contracts.CounterStateRuleConfiguration { CategoryName = "Processor", CounterName = "% Processor Time", CounterRuleId = "r1", Name = "CPU", CriticalThreshold = 95, WarningThreshold = 80, TimeWindow = 60 } }
                });

                // Single checks both that exactly one call was made and that it carried exactly
                // one update.
                var sent = PostUpdatedCounterStateRuleConfigurationsRequest.Parser.ParseFrom(collector.Calls.Single().Body).RuleConfigUpdates.Single();
                Assert.True(sent.Deleted);
                // No counter path was set, so it is sent as an empty string, while the rule id and
                // the thresholds pass through unchanged.
                Assert.Equal(("", "r1", 95f, 80f, 60), (sent.RuleConfig.CounterPath, sent.RuleConfig.CounterRuleId, sent.RuleConfig.CriticalThreshold, sent.RuleConfig.WarningThreshold, sent.RuleConfig.TimeWindow));
                // A null update list is refused with ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => manager.PostUpdatedCounterStateRuleConfigurations(null));
            }
        }
    }
}
