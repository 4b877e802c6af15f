/*
 * Exercises the out-of-process driver host. A minimal driver definition decides from port,
 * password and device id whether to connect, fail or time out. The service implementation wraps
 * sessions and turns driver exceptions into coded proxy exceptions. The plugin loader reads
 * definition files and loads the driver types they list. Each DriverProcessServiceTests instance
 * installs a new static driver context with a fresh TestDriver. The container that driver builds
 * is kept in a static field so tests can push events into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security;
using VideoOS.Diagnostics.Logging;
using VideoOS.IO.Drivers.DriverFrameworkProcess;
using VideoOS.IO.Drivers.DriverFrameworkProcess.Utility;
using VideoOS.IO.Drivers.DriverFrameworkShared;
using VideoOS.Platform.DriverFramework;
using VideoOS.Platform.DriverFramework.Data;
using VideoOS.Platform.DriverFramework.Data.Settings;
using VideoOS.Platform.DriverFramework.Definitions;
using VideoOS.Platform.DriverFramework.Exceptions;
using VideoOS.Platform.DriverFramework.Managers;
using Xunit;
using HardwareSetting = VideoOS.Platform.DriverFramework.Data.Settings.HardwareSetting;
using ProductInformation = VideoOS.Platform.DriverFramework.Data.ProductInformation;
using LiveStatus = VideoOS.IO.Drivers.DriverFrameworkShared.StreamLiveStatus;

public class TestDriver : DriverDefinition
{
    /// <summary>
    /// Two random event ids: only Alarm appears in the hardware definition, and Other plays an
    /// event nobody subscribed to.
    /// </summary>
    public static readonly Guid Alarm = Guid.NewGuid(), Other = Guid.NewGuid();
    /// <summary>
    /// Set each time CreateContainer runs, giving tests access to the managers behind the latest
    /// connection.
    /// </summary>
    public static Container Last;
    public override DriverInfo DriverInfo { get; } = new DriverInfo { Id = Guid.NewGuid(), Name = "Test driver", SupportedProducts = { new ProductDefinition { Name = "P1" } } };

    /// <summary>
    /// Builds the container and records it in Last in one expression.
    /// </summary>
    protected override Container CreateContainer() => Last = new Container
    {
        ConnectionManager = new Connection(),
        ConfigurationManager = new Configuration(),
        StreamManager = new Streams(),
    };

    private class Connection : ConnectionManager
    {
        public override bool IsConnected => true;
        public override void Close() { }
        /// <summary>
        /// Port 1 gives a lost connection and an empty password a refused login; any other input
        /// connects.
        /// </summary>
        public override void Connect(Uri uri, string userName, SecureString password, ICollection<HardwareSetting> hardwareSettings)
        {
            if (uri.Port == 1) throw new ConnectionLostException("unreachable");
            if (password.Length == 0) throw new AuthenticationException("refused");
        }
    }

    private class Configuration : ConfigurationManager
    {
        public override ProductInformation FetchProductInformationCorporate() => new ProductInformation { ProductName = "P1" };
        /// <summary>
        /// An output device that supports triggering, then a camera, plus one event with the Alarm
        /// id; the hardware information keeps this order.
        /// </summary>
        public override HardwareDefinition FetchHardwareDefinition() => new HardwareDefinition
        {
            Devices = { new OutputDeviceDefinition { DeviceId = "out1", SupportTrigger = true }, new CameraDeviceDefinition { DeviceId = "cam1" } },
            Events = { new EventDefinition { ReferenceId = Alarm } },
        };
    }

    private class Streams : StreamManager
    {
        protected override BaseStreamSession CreateSession(string deviceId, Guid streamId) => new Session(deviceId);
        private class Session : BaseStreamSession
        {
            private readonly string _deviceId;
            public Session(string deviceId) { _deviceId = deviceId; }
            /// <summary>
            /// Device id "slow" reports Timeout, every other device Completed.
            /// </summary>
            public override LiveFrame GetLiveFrame(TimeSpan timeout) =>
                new LiveFrame { StreamLiveStatus = _deviceId == "slow" ? VideoOS.Platform.DriverFramework.Data.StreamLiveStatus.Timeout : VideoOS.Platform.DriverFramework.Data.StreamLiveStatus.Completed };
        }
    }
}

public class DriverProcessServiceTests
{
    /// <summary>
    /// xUnit creates a new instance per test, so each test has its own service and sessions.
    /// </summary>
    private readonly DriverProcessServiceImplementation _service = new DriverProcessServiceImplementation();

    public DriverProcessServiceTests()
    {
        // DriverContext is static on the service, so it is replaced before every test with a
        // logger, a new driver, a random id and a definition file name.
        DriverProcessServiceImplementation.DriverContext = new DriverContext(LogManager.GetLogger("DriverProcessTests"), new TestDriver(), Guid.NewGuid(), "test.def");
    }

    [Fact]
    public void ConnectFailuresCarryLoginAndCommunicationCodes()
    {
        // A null password ends in LogOnIssue and port 1 in CommunicationIssue; both surface as
        // DriverProxyException rather than the driver's own exception types.
        Assert.Equal(DriverProxyException.LogOnIssue, Assert.Throws<DriverProxyException>(() => _service.Connect(new Uri("http://127.0.0.1:80"), "u", null, null)).ErrorCode);
        Assert.Equal(DriverProxyException.CommunicationIssue, Assert.Throws<DriverProxyException>(() => _service.Connect(new Uri("http://127.0.0.1:1"), "u", "p", null)).ErrorCode);
    }

    [Fact]
    public void ConnectedSessionDescribesHardwareUntilDisconnected()
    {
        var session = _service.Connect(new Uri("http://127.0.0.1:80"), "u", "p", null);
        var hardware = _service.GetHardwareInformation(session);

        // Devices keep the definition's order; the output device reports trigger support, and the
        // camera has no output support at all.
        Assert.Equal(new[] { "out1", "cam1" }, hardware.AllDevices.Select(d => d.DeviceId));
        Assert.True(hardware.AllDevices.First().OutputSupport.TriggerSupported);
        Assert.Null(hardware.AllDevices.Last().OutputSupport);
        Assert.Equal("P1", _service.GetProductInformation(session).ProductName);

        _service.Disconnect(session);
        // After Disconnect the session id is forgotten, so any later call with it fails with the
        // unknown-session message.
        Assert.Contains("Unknown session id", Assert.Throws<DriverProxyException>(() => _service.GetProductInformation(session)).Message);
    }

    [Fact]
    public void OnlySubscribedEventsAreFetched()
    {
        var session = _service.Connect(new Uri("http://127.0.0.1:80"), "u", "p", null);
        // Only Alarm is subscribed, so the Other event added next is left out of the fetch.
        _service.StoreEventSubscription(session, new HashSet<Guid> { TestDriver.Alarm });
        TestDriver.Last.EventSubscriber.AddEvent(new IssuedEvent("in1", TestDriver.Other));
        TestDriver.Last.EventSubscriber.AddEvent(new IssuedEvent("in1", TestDriver.Alarm));

        Assert.Equal(TestDriver.Alarm, Assert.Single(_service.FetchDriverEvents(session)).EventId);
    }

    [Fact]
    public void LiveTimeoutAsksToPollAgainAndOtherStatusesEndTheStream()
    {
        var session = _service.Connect(new Uri("http://127.0.0.1:80"), "u", "p", null);
        // A driver Timeout maps to NoData and Completed maps to NoConnection; the empty stream id
        // and zero timeout suffice since sessions answer at once.
        Assert.Equal(LiveStatus.NoData, _service.GetLiveFrame(session, _service.CreateStream(session, "slow", Guid.Empty), TimeSpan.Zero).Status);
        Assert.Equal(LiveStatus.NoConnection, _service.GetLiveFrame(session, _service.CreateStream(session, "cam1", Guid.Empty), TimeSpan.Zero).Status);
    }

    [Fact]
    public void ProxyExceptionCrossesTheProcessBoundaryWithItsCode()
    {
        // A DataContractSerializer round trip must keep ErrorCode.
        var serializer = new DataContractSerializer(typeof(DriverProxyException));
        using (var stream = new MemoryStream())
        {
            serializer.WriteObject(stream, new DriverProxyException("refused", DriverProxyException.LogOnIssue));
            stream.Position = 0;
            Assert.Equal(DriverProxyException.LogOnIssue, ((DriverProxyException)serializer.ReadObject(stream)).ErrorCode);
        }
    }
}

public class PluginLoaderTests
{
    /// <summary>
    /// Collects the exceptions the loader and DLL reader report instead of throwing them.
    /// </summary>
    private class Errors : IReflectionExceptionLogger
    {
        public readonly List<Exception> Logged = new List<Exception>();
        public void Log(Exception ex) => Logged.Add(ex);
    }

    [Fact]
    public void DefinitionFileNamesLibrariesBesideIt()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        var testAssembly = typeof(TestDriver).Assembly.Location;
        // A comment line, a blank line, the test assembly by full path and a missing library: only
        // the missing one should be logged, as FileNotFoundException, and the real one should
        // yield exactly one driver.
        File.WriteAllLines(Path.Combine(folder, "drivers.def"), new[] { "# drivers", "", testAssembly, "missing.dll" });
        var errors = new Errors();
        var loader = new PluginLoader(new PluginDefinitionFileReader(), new PluginDllReader(errors), errors);

        var found = loader.LoadFromFolder(folder);

        Assert.Equal("Test driver", Assert.Single(found).DriverDefinition.DriverInfo.Name);
        // Each found driver records the definition file that named it.
        Assert.Equal(Path.Combine(folder, "drivers.def"), found.Single().FullDefFileName);
        Assert.IsType<FileNotFoundException>(Assert.Single(errors.Logged));
        // Calling FindPlugins on the assembly directly finds the same single driver type.
        Assert.Single(loader.FindPlugins(testAssembly));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void AnUnreadableDefinitionFileHidesOnlyItsOwnDrivers()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        File.WriteAllLines(Path.Combine(folder, "drivers.def"), new[] { typeof(TestDriver).Assembly.Location });
        // A definition file left as a link to a driver package that was removed.
        using (var ln = System.Diagnostics.Process.Start("ln", "-s \"" + Path.Combine(folder, "removed", "gone.def") + "\" \"" + Path.Combine(folder, "gone.def") + "\""))
            ln.WaitForExit();
        var errors = new Errors();
        var loader = new PluginLoader(new PluginDefinitionFileReader(), new PluginDllReader(errors), errors);

        var found = loader.LoadFromFolder(folder);

        Assert.Equal("Test driver", Assert.Single(found).DriverDefinition.DriverInfo.Name);
        // The dangling link costs one logged FileNotFoundException, while the readable definition
        // file still yields its driver.
        Assert.IsType<FileNotFoundException>(Assert.Single(errors.Logged));
        Directory.Delete(folder, true);
    }
}
