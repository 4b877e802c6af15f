/*
 * Exercises the VPS hardware driver: detection, setup of the hardware definition, Start with a
 * token from a local authorization server, and live feeds from a local VPS. It also covers the
 * DataPipe, the message framing and the settings diff. RecorderInstallation writes the recorder
 * configuration and the secret file into the shared application data folder before LoadDriver, and
 * Dispose deletes them, so tests that use it must not run at the same time. Also lets a freshly
 * built driver be set up inside a single expression.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.Definition;
using VideoOS.Common.Integration.DeviceDiscovery;
using VideoOS.IO.Drivers;
using VideoOS.Platform;
using VideoOS.Platform.Primitives;
using VideoOS.Vps.VpsCommon;
using Xunit;

public class VpsDriverTests
{
    /// <summary>
    /// This is the address given to detection and setup; the VPS the feeds read from is named in
    /// DriverParameters instead.
    /// </summary>
    private static readonly Uri Server = new Uri("http://127.0.0.1:9/");

    [Fact]
    public void DetectLogsInAndReportsTheVpsProduct()
    {
        var result = new VpsAutoDetect().Detect(Server, null, null, null, null);

        // Tuple comparison checks all five result fields in one assertion.
        Assert.Equal((DetectionResult.Success, 20002, "VpsSdkDriver", "000000000000", ""), (result.Result, result.DriverNumber, result.ProductId, result.MacAddress, result.UserName));
    }

    [Fact]
    public void SetupWritesTheHardwarePropertiesWithAGeneratedMac()
    {
        var driver = new VpsHardwareDriver();
        // The implementation class in the passed XML must survive into the generated hardware
        // definition.
        driver.SetupNewDriver("<driver><hardware><implementation class='Requested'/></hardware></driver>", Server, "u", "p", "proxy", null, null);

        var definition = MainDefinition.LoadXml(driver.GetHardwareDefinitionXml());
        Assert.Equal("Requested", definition.HardwareDefinition.Base.implementation.@class);
        Assert.Equal(new[] { "ProductID", "MacAddress", "SerialNumber", "FirmwareVersion" }, definition.Base.properties.Single().setting.Select(s => s.name));
        // The MAC text is a fixed six-digit prefix followed by six upper-case hex digits; the next
        // line sets up a second driver to show that two setups produce different values.
        Assert.Matches(new Regex("^565053[0-9A-F]{6}$"), driver.HardwareInformation);
        // Also runs SetupNewDriver on the new driver and returns that same driver, so its
        // HardwareInformation can be read in the same expression.
        Assert.NotEqual(driver.HardwareInformation, new VpsHardwareDriver().Also(d => d.SetupNewDriver("<driver/>", Server, "u", "p", null, null, null)).HardwareInformation);
    }

    [Fact]
    public void StartWithoutTheRecorderConfigurationFails()
    {
        var driver = new VpsHardwareDriver();
        driver.SetupNewDriver("<driver/>", Server, "u", "p", null, null, null);
        // Without a recorder configuration written, Start fails; any IOException subtype is
        // accepted.
        Assert.ThrowsAny<System.IO.IOException>(() => driver.Start());
    }

    [Fact]
    public void StartTakesATokenWithTheRecordersClientSecretAndCreatesTheDevices()
    {
        // The installation starts with a wrong secret, so the token request is refused; rewriting
        // idp.tmp then lets the same driver start, which shows the secret is not kept from the
        // failed attempt.
        using (var recorder = new RecorderInstallation("wrong"))
        {
            var driver = recorder.LoadDriver();
            Assert.Throws<VideoOS.IdentityServer.Common.Exceptions.UnauthorizedException>(() => driver.Start());

            recorder.WriteSecret(RecorderInstallation.Secret);
            driver.Start();
            // Expects one camera and one metadata device, in that order, each listed as Hwid plus
            // DeviceType.
            Assert.Equal(new[] { "camera:0.0 Camera", "device:8.0 Metadata" }, driver.Devices.Select(d => d.Hwid + " " + d.DeviceType));
            driver.Stop();
        }
    }

    [Fact]
    public void LiveFeedsCarryTheVpsVideoAndMetadata()
    {
        using (var recorder = new RecorderInstallation(RecorderInstallation.Secret))
        {
            var driver = recorder.LoadDriver();
            driver.Start();
            var streams = driver.Devices.SelectMany(d => d.Streams).ToList();
            streams.ForEach(s => s.StartFeed());
            // Each stream is polled up to six times and its first non-null frame is kept; a stream
            // that yields none leaves null in the list.
            var frames = streams.Select(s => Enumerable.Range(0, 6).Select(_ => s.GetNextFrame()).FirstOrDefault(f => f != null)?.ToArray()).ToList();
            driver.Stop();

            Assert.Equal(new byte[] { 1, 2, 3, 4 }, frames[0]);
            // The metadata frame carries a 16-byte prefix before the JSON body, and that prefix is
            // skipped here.
            Assert.Equal("{\"objects\":[{\"type\":\"Human\"}]}", System.Text.Encoding.UTF8.GetString(frames[1], 16, frames[1].Length - 16));
            // The ServiceParameters setting is what the VPS receives as configuration, and its
            // requests carry a Bearer token issued by the token server.
            Assert.Equal("{\"pipeline\":\"detect\"}", recorder.Vps.LastConfiguration);
            Assert.StartsWith("Bearer ey", recorder.Vps.LastAuthorization);
        }
    }

    [Fact]
    public void PipeHandsOnDataAndQueuedErrors()
    {
        using (var pipe = new DataPipe("Objects"))
        {
            // After one put and one take the sequence number is 1. An empty pipe returns null
            // after the timeout, while a queued exception is rethrown by the next TakeData.
            pipe.PutData(new ReadOnlySharedBuffer(new byte[3]));
            Assert.Equal(3, pipe.TakeData(TimeSpan.FromSeconds(1)).Length);
            Assert.Equal(1, pipe.SequenceNumber);
            Assert.Null(pipe.TakeData(TimeSpan.FromMilliseconds(10)));
            pipe.PutException(new NoDataException("gone"));
            Assert.Throws<NoDataException>(() => pipe.TakeData(TimeSpan.FromSeconds(1)));
        }
    }

    [Fact]
    public void VpsMessagesSurviveFramingAndBadHeadersAreRejected()
    {
        var sent = new MessageMetadata(new byte[] { 7, 8 }, 1234);
        // ToBytes writes the header and payload, and CreateMessage parses them back into
        // MessageMetadata with payload length 2 and the same timestamp.
        var received = (MessageMetadata)MessageFactory.CreateMessage(sent.ToBytes());
        Assert.Equal((2L, 1234UL), (received.Header.PayloadLength, received.TimeStamp));

        // Four bytes are shorter than a header, and a header-sized buffer with no valid header
        // content also fails; both throw ArgumentException.
        Assert.Throws<ArgumentException>(() => MessageFactory.CreateMessage(new byte[4]));
        Assert.Throws<ArgumentException>(() => MessageFactory.CreateMessage(new byte[MessageHeader.HeaderSize]));
    }

    [Fact]
    public void SettingsUpdatesReportOnlyChangedValues()
    {
        // Only B changed, so Update returns a single change carrying the hwid section, the name
        // and the old and new values.
        var settings = DriverSettings.Parse("<settings><settings hwid='hardware'><setting name='A' value='1'/><setting name='B' value='2'/></settings></settings>");
        var changes = settings.Update("<settings><settings hwid='hardware'><setting name='A' value='1'/><setting name='B' value='3'/></settings></settings>");

        Assert.Equal(("hardware", "B", "2", "3"), changes.Select(c => (c.Section, c.Name, c.ValueBefore, c.ValueAfter)).Single());
    }
}

/// <summary>The recorder's configuration and client secret (removed again), its authorization server and a VPS on 127.0.0.1.</summary>
internal sealed class RecorderInstallation : IDisposable
{
    public const string Secret = "Secret1";
    private static readonly string Folder = OemResources.Instance.Recorder.CommonApplicationDataFolder;
    /// <summary>
    /// Its Authority is written into the recorder configuration, so the driver asks this server for
    /// tokens.
    /// </summary>
    private readonly ManagementServerStandIn.ManagementServer _tokenServer = new ManagementServerStandIn.ManagementServer(0);

    public RecorderInstallation(string secret)
    {
        // The server always registers the client with the correct secret; the constructor argument
        // only decides what idp.tmp holds, which is how a wrong secret is tested.
        _tokenServer.AddClient("vps-recorder", Secret);
        _tokenServer.Start();
        System.IO.Directory.CreateDirectory(Folder);
        System.IO.File.WriteAllText(System.IO.Path.Combine(Folder, OemResources.Instance.Recorder.ConfigFileName), "<recorderconfig><server><authorizationserveraddress>" +
            _tokenServer.Authority + "</authorizationserveraddress></server><recorder><ClientRegistrationId>vps-recorder</ClientRegistrationId></recorder></recorderconfig>");
        WriteSecret(secret);
    }

    /// <summary>
    /// Its Url goes into DriverParameters after the VPSNODES prefix, which points the driver's
    /// feeds at this local VPS.
    /// </summary>
    public DriverHost.VpsStandIn Vps { get; } = new DriverHost.VpsStandIn(0);

    public void WriteSecret(string secret) => System.IO.File.WriteAllText(System.IO.Path.Combine(Folder, "idp.tmp"), secret);

    public VpsHardwareDriver LoadDriver()
    {
        var driver = new VpsHardwareDriver();
        driver.SetupNewDriver("<driver/>", new Uri("http://127.0.0.1:9/"), "u", "p", null, null, null);
        // Load reuses the ProductId and hardware definition from the setup call, and the settings
        // carry the pipeline JSON and the VPS address; no devices are passed in.
        driver.Load(Guid.NewGuid(), new Uri("http://127.0.0.1:9/"), "u", "p", null, null, driver.ProductId, driver.GetHardwareDefinitionXml(),
            "<settings><settings hwid='hardware'><setting name='ServiceParameters' value='{\"pipeline\":\"detect\"}'/><setting name='DriverParameters' value='VPSNODES," + Vps.Url + "'/></settings></settings>",
            null, new IDeviceSetupInfo[0]);
        return driver;
    }

    public void Dispose()
    {
        // The files are removed before the servers stop, so no later test finds this
        // installation's configuration.
        System.IO.File.Delete(System.IO.Path.Combine(Folder, OemResources.Instance.Recorder.ConfigFileName));
        System.IO.File.Delete(System.IO.Path.Combine(Folder, "idp.tmp"));
        _tokenServer.Dispose();
        Vps.Dispose();
    }
}

internal static class Extensions
{
    public static T Also<T>(this T value, Action<T> action) { action(value); return value; }
}
