/*
 * Tests the transaction admin plug-in, its license manager and its WCF clients against one
 * in-process transaction server. ServerFixture starts that server on a free loopback port and
 * registers it in Configuration.Instance for every class in the "server" collection. Sources are
 * saved through Configuration.Instance and read back by the item managers that Start initialises,
 * so names carry fresh Guids and lookups go by ObjectId. Tests that replace Configuration.Instance
 * or the platform LicenseManager.Instance set them again in finally. The last test checks the
 * filter text conversions and pattern helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using VideoOS.Platform;
using VideoOS.Platform.License;
using VideoOS.Platform.Transact;
using VideoOS.Platform.Transact.Services.Exceptions;
using VideoOS.Transact.AdminPlugin;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF.Client;
using VideoOS.Transact.Common.WCF.DataContracts;
using VideoOS.Transact.Server;
using Xunit;

namespace VideoOS.Transact.AdminPlugin.Tests
{
    /// <summary>One transaction server stand-in on 127.0.0.1 for all tests, registered with the host's configuration.</summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// Static, so tests can name the connector without having the fixture injected; it is new
        /// on each run.
        /// </summary>
        public static readonly Guid TcpConnector = Guid.NewGuid();
        private readonly ServiceHost _host;

        public ServerFixture()
        {
            var port = FreePort();
            var connector = new Connector
            {
                Info = new ConnectorInfoDto { Id = TcpConnector, LocalizedName = "TCP server" },
                Definitions = new[] { new ConnectorPropertyDefinitionDto { PropertyType = "Integer", Key = "Port", DisplayName = "Port", DefaultValue = "9001", MinValue = 1024, MaxValue = 65535 } }
            };
            var address = "http://127.0.0.1:" + port + "/Transact";
            // Start returns the ServiceHost that Dispose closes.
            _host = TransactServer.Start(address, new[] { connector });
            // The address is registered under the host's own server id, so clients built from
            // Configuration.Instance.ServerFQID.ServerId find this server.
            Configuration.Instance.RegisterServiceUriInfo(Configuration.Instance.ServerFQID.ServerId,
                new Configuration.ServiceURIInfo { Type = Constants.TransactServiceType, UriArray = new[] { address }, Enabled = true });
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused port; the listener is stopped before
        /// returning, so the port is released again before the caller binds it.
        /// </summary>
        public static int FreePort()
        {
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            var port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose() => _host.Close();
    }

    /// <summary>
    /// xUnit creates one ServerFixture for all classes in the "server" collection and runs that
    /// collection's tests one after another.
    /// </summary>
    [CollectionDefinition("server")] public class ServerCollection : ICollectionFixture<ServerFixture> { }

    [Collection("server")]
    public class TransactAdminPluginTests
    {
        /// <summary>
        /// Each source gets a fresh object id and the fixture's TCP connector, and is saved at once
        /// so item managers see it.
        /// </summary>
        private static TransactSourceItem Source(string name)
        {
            var source = new TransactSourceItem(Configuration.Instance.ServerFQID.ServerId, Guid.NewGuid(), name, ServerFixture.TcpConnector, null);
            Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, source);
            return source;
        }

        /// <summary>
        /// The tests call Init on each node's ItemManager themselves before using any manager.
        /// </summary>
        private static TransactAdminPluginDefinition Start()
        {
            var plugin = new TransactAdminPluginDefinition();
            plugin.Init();
            plugin.ItemNodes.ForEach(n => n.ItemManager.Init());
            return plugin;
        }

        [Fact]
        public void PluginShowsSourceAndDefinitionNodesAndRequestsSourceLicences()
        {
            var plugin = Start();
            // Node 0 holds sources and node 1 holds definitions; later tests index the nodes in
            // this order.
            Assert.Equal(new[] { TransactKind.TransactSource, TransactKind.TransactDefinition }, plugin.ItemNodes.Select(n => n.Kind));
            var request = plugin.PluginLicenseRequest.Single();
            Assert.Equal("Transaction source", request.Name);
            Assert.Equal(0, request.Counter); // no licence granted: unlicensed
            plugin.Close();
        }

        [Fact]
        public void SourceGridShowsConnectorFromServerAndRefusesBadNames()
        {
            // Sources from other tests stay in the shared configuration, hence the unique name and
            // the lookup by ObjectId.
            var source = Source("Till " + Guid.NewGuid());
            var plugin = Start();
            var manager = plugin.ItemNodes[0].ItemManager;
            var item = manager.GetItems().Single(i => i.FQID.ObjectId == source.FQID.ObjectId);
            // Column 0 is a bool, column 1 the name, and column 2 the connector name taken from
            // the server.
            var row = manager.GetItemSummary(item);
            Assert.Equal("TCP server", row[2]);

            // A 257-character name is refused, and errIndex points at column 1.
            row[1] = new string('x', 257);
            Assert.False(manager.ValidateAndSaveItemSummary(item, row, new List<int> { 1 }, out var errIndex));
            Assert.Equal(1, errIndex);
            row[1] = "Front till " + source.FQID.ObjectId;
            Assert.True(manager.ValidateAndSaveItemSummary(item, row, new List<int> { 1 }, out errIndex));
            // Reading the stored item back shows the accepted name was saved.
            Assert.Equal(row[1], Configuration.Instance.GetItemConfiguration(Constants.TransactPluginId, TransactKind.TransactSource, source.FQID.ObjectId).Name);
            plugin.Close();
        }

        [Fact]
        public void WithoutARegisteredServerTheGridShowsStoredSourcesAndNoMenus()
        {
            var registered = Configuration.Instance;
            // A fresh Configuration has no transaction service registered; the source is saved
            // into it, and the registered instance is put back in finally.
            Configuration.Instance = new Configuration();
            try
            {
                var source = Source("Till " + Guid.NewGuid());
                var plugin = Start();
                var manager = plugin.ItemNodes[0].ItemManager;
                var item = manager.GetItems().Single(i => i.FQID.ObjectId == source.FQID.ObjectId);
                // Without a server the connector shows as "Unknown connector", and neither the
                // folder nor an item has context menu entries.
                Assert.Equal(new object[] { true, source.Name, "Unknown connector" }, manager.GetItemSummary(item));
                Assert.Empty(manager.GetContextMenu(null));
                Assert.Empty(manager.GetContextMenu(item));
                plugin.Close();
            }
            finally { Configuration.Instance = registered; }
        }

        [Fact]
        public void DefinitionIsCreatedNamedAndListsTheSourcesUsingIt()
        {
            var plugin = Start();
            var manager = plugin.ItemNodes[1].ItemManager;
            var definition = manager.CreateItem(null, new FQID(Configuration.Instance.ServerFQID.ServerId, Guid.Empty, Guid.NewGuid(), FolderType.No, TransactKind.TransactDefinition));
            // No item is passed, so the name goes to the item just created.
            manager.SetItemName("Receipts " + definition.FQID.ObjectId);
            var source = Source("Till " + Guid.NewGuid());
            source.TransactDefinitionId = definition.FQID.ObjectId;
            // The source is saved again after being linked to the definition, so the definition's
            // summary can list it.
            Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, source);

            var stored = manager.GetItems().Single(i => i.FQID.ObjectId == definition.FQID.ObjectId);
            // A definition's summary is its name followed by the names of the sources that use it.
            Assert.Equal(new object[] { "Receipts " + definition.FQID.ObjectId, source.Name }, manager.GetItemSummary(stored));
            plugin.Close();
        }

        [Fact]
        public void SourcesAreLicensedOnlyUpToTheGrantedCount()
        {
            // The plug-in's own license manager counts licenses granted through the platform
            // LicenseManager.Instance.
            var licenseManager = new Common.Licensing.LicenseManager();
            licenseManager.Init(true);
            var first = Source("A " + Guid.NewGuid());
            licenseManager.RegisterSource(first);
            licenseManager.ApplyLicense(first);
            Assert.False(first.IsLicensed);
            // With nothing granted, the first source stays unlicensed and none are available.
            Assert.Equal(0, licenseManager.AvailableLicenses);

            // One TransactSource license is granted, and Init runs again to take it into account.
            VideoOS.Platform.License.LicenseManager.Instance.SetLicenseInformation(new LicenseInformation { PluginId = Constants.TransactPluginId, LicenseType = "TransactSource", Counter = 1 });
            try
            {
                licenseManager.Init(true);
                var second = Source("B " + Guid.NewGuid());
                // Traced: 1 granted and first takes it, so second is refused and 0 remain.
                // Unregistering first frees the license, and the next ApplyLicense gives it to
                // second.
                licenseManager.RegisterConfiguration(new Item[] { first, second });
                licenseManager.ApplyLicense(first);
                licenseManager.ApplyLicense(second);
                Assert.True(first.IsLicensed);
                Assert.False(second.IsLicensed);
                Assert.Equal(0, licenseManager.AvailableLicenses);
                licenseManager.UnregisterSource(first.FQID.ObjectId);
                licenseManager.ApplyLicense(second);
                Assert.True(second.IsLicensed);
            }
            finally
            {
                // A new platform manager without this grant keeps later tests seeing no licenses,
                // as the first test expects.
                VideoOS.Platform.License.LicenseManager.Instance = new VideoOS.Platform.License.LicenseManager();
            }
        }

        [Fact]
        public void ServerValidatesConnectorPropertiesAndInterceptsSourceData()
        {
            var client = new TransactAdminClient(Configuration.Instance.ServerFQID.ServerId);
            var sourceId = Guid.NewGuid();
            // A separate free port for the source's own TCP listener, set through the Port
            // property.
            var port = ServerFixture.FreePort();
            // Sends a single Integer Port property; Result blocks on the async call.
            ValidateConnectorPropertiesResult Validate(int value) => client.ValidateConnectorPropertiesAsync(new ValidateConnectorPropertiesParameters
            {
                ConnectorId = ServerFixture.TcpConnector, SourceId = sourceId,
                Properties = new[] { new ConnectorPropertyDto { PropertyType = "Integer", Key = "Port", Value = value.ToString() } }
            }).Result;

            // 80 is below the minimum of 1024 set in the fixture's definition.
            var refused = Validate(80);
            Assert.False(refused.IsValid);
            Assert.Contains("1024", refused.ErrorText);
            Assert.True(Validate(port).IsValid);

            Assert.True(client.StartSourceDataInterceptionAsync(new StartSourceDataInterceptionParameters { SourceId = sourceId }).Result.InterceptionStarted);
            using (var tcp = new TcpClient("127.0.0.1", port))
                tcp.GetStream().Write(Encoding.ASCII.GetBytes("SALE 12.50\r\n"), 0, 12);
            byte[] data = new byte[0];
            // Polls up to 50 times, sleeping 100 ms after each empty answer, about five seconds in
            // all.
            for (int i = 0; i < 50 && data.Length == 0; i++, Thread.Sleep(100))
                data = client.GetInterceptedSourceDataAsync(new GetInterceptedSourceDataParameters { SourceId = sourceId }).Result.InterceptedData;
            Assert.Equal("SALE 12.50\r\n", Encoding.ASCII.GetString(data));
            client.StopSourceDataInterceptionAsync(new StopSourceDataInterceptionParameters { SourceId = sourceId }).Wait();
            client.Close();
        }

        [Fact]
        public void QueryForAnUnconfiguredSourceFailsAsAServiceError()
        {
            // The server answers with a QueryServiceFaultDetail fault; Mono's WCF carries it as HTTP 400, which the client also
            // turns into a TransactServiceException (the delete check's "server communication error" branch).
            var query = new TransactQueryClient(Configuration.Instance.ServerFQID.ServerId);
            // Result wraps the failure in an AggregateException, which Flatten unwraps to the
            // service exception.
            var ex = Assert.Throws<AggregateException>(() => query.GetLinesForSourceByTimeAsync(new GetLinesForSourceByTimeParameters { SourceId = Guid.NewGuid(), UtcTime = DateTime.UtcNow, CountBefore = 1, CountAfter = 1 }).Result);
            Assert.IsType<TransactServiceException>(ex.Flatten().InnerException);
        }

        [Fact]
        public void ClientWithoutARegisteredServerFails()
        {
            // The constructor throws at once for a server id with no registered transaction
            // service.
            Assert.Throws<TransactServiceException>(() => new TransactAdminClient(new ServerId("XPCO", "elsewhere", 80, Guid.NewGuid())));
        }

        [Fact]
        public void FilterTextsRoundTripBetweenEscapedAndDataForm()
        {
            // The "<0D><0A>" escapes become CR LF in data form, and converting back restores the
            // escapes.
            var data = TransactFilter.ToHexEditString("TOTAL<0D><0A>", Encoding.ASCII);
            Assert.Equal("TOTAL\r\n", data);
            Assert.Equal("TOTAL<0D><0A>", TransactFilter.FromHexEditString(data, Encoding.ASCII));
            // With wildcards "*" matches the "U" in REFUND; with exact matching "*" is literal, so
            // REFUND does not match.
            Assert.Matches(Common.Utilities.RegularExpressionHelper.PatternToRegularExpression(MatchType.Wildcards, "REF*ND"), "REFUND");
            Assert.DoesNotMatch(Common.Utilities.RegularExpressionHelper.PatternToRegularExpression(MatchType.ExactMatch, "REF*ND"), "REFUND");
        }
    }
}
