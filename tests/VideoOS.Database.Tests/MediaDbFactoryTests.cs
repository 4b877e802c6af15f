/*
 * Tests the MediaDbFactory singleton through its IMediaDbFactory interface. The tests cover
 * creating proxies, clients, servers, table distributions and connection attributes; building
 * records from subrecords or from a time span; and formatting exception chains. OtherServer is an
 * IServer the factory did not create, used to show that direct connection attributes accept only
 * the factory's own server type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VideoOS.Platform.Primitives;
using Xunit;

namespace VideoOS.Database.Tests
{
    public class MediaDbFactoryTests
    {
        private readonly IMediaDbFactory _factory = MediaDbFactory.Instance;

        private class OtherServer : IServer
        {
            public void Start(byte[] configuration, IValidateTokenHandler handler) { }
            public void Stop() { }
            public void Dispose() { }
        }

        [Fact]
        public void CreatesProxiesClientsServersAndConnectionAttributes()
        {
            // The nested using blocks dispose every created object, in reverse order of creation.
            using (var proxy = _factory.CreateMultiproxy())
            using (var multiClient = _factory.CreateMulticlient(proxy))
            using (var distribution = _factory.CreateTableDistribution())
            using (var server = _factory.CreateServer())
            using (var client = _factory.CreateClient())
            {
                // Socket-token attributes for a loopback address are added to the distribution
                // under a server name, and that distribution is then assigned to a named table on
                // the proxy.
                distribution.AddServer(_factory.CreateConnectionAttributesSocketToken("127.0.0.1", 9000, "token", true), "recorder-1");
                proxy.SetDistributionOfTable("camera-table", distribution);
                Assert.NotNull(_factory.CreateConnectionAttributesDirect(server));
                Assert.NotNull(_factory.CreateConnectionAttributesSocketAnonymous("127.0.0.1", 9000, false));
                Assert.NotNull(multiClient);
                Assert.NotNull(client);
            }
        }

        [Fact]
        public void DirectAttributesTakeOnlyTheFactorysServer()
        {
            // An IServer the factory did not create fails with InvalidCastException.
            Assert.Throws<InvalidCastException>(() => _factory.CreateConnectionAttributesDirect(new OtherServer()));
        }

        [Fact]
        public void RecordsCoverTheirTimeAndSubrecordsKeepTheirBuffer()
        {
            var t0 = new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            var buffer = new ReadOnlySharedBuffer(new byte[] { 1, 2, 3 });
            var sub = _factory.CreateSubRecord(t0, t0.AddSeconds(1), buffer);
            // The subrecord holds the very buffer instance it was given.
            Assert.Same(buffer, sub.Data);

            var record = _factory.CreateRecord(new List<SubRecord> { sub, _factory.CreateSubRecord(t0.AddSeconds(1), t0.AddSeconds(2), buffer) });
            // A record built from subrecords spans from the first one's begin to the last one's
            // end, here 12:00:00 to 12:00:02.
            Assert.Equal(t0, record.BeginTimestamp);
            Assert.Equal(t0.AddSeconds(2), record.EndTimestamp);

            // A record built from two times covers a one-minute slice and holds no data, so Size
            // is 0.
            var empty = _factory.CreateRecord(t0, t0.AddMinutes(1));
            Assert.Equal(TimeSpan.FromMinutes(1), empty.TimeSlice.Duration);
            Assert.Equal(0, empty.Size);
        }

        [Fact]
        public void ErrorDescriptionFollowsDatabaseExceptionsAndStopsAtTheFirstOther()
        {
            var error = new TableException("A", new ConnectionException("B", new IOException("C", new Exception("D"))));
            // Messages are joined with newlines down the chain of inner exceptions. The first
            // exception that is not a database exception, the IOException "C", is still included,
            // but the chain stops there, so "D" is left out.
            Assert.Equal("A\nB\nC", error.GetCompleteErrorDescription());
            Assert.Equal("B", new DatabaseException("B").GetCompleteErrorDescription());
        }
    }
}
