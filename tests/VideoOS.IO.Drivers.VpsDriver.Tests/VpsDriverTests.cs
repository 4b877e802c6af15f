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
    private static readonly Uri Server = new Uri("http://127.0.0.1:9/");

    [Fact]
    public void DetectLogsInAndReportsTheVpsProduct()
    {
        var result = new VpsAutoDetect().Detect(Server, null, null, null, null);

        Assert.Equal((DetectionResult.Success, 20002, "VpsSdkDriver", "000000000000", ""), (result.Result, result.DriverNumber, result.ProductId, result.MacAddress, result.UserName));
    }

    [Fact]
    public void SetupWritesTheHardwarePropertiesWithAGeneratedMac()
    {
        var driver = new VpsHardwareDriver();
        driver.SetupNewDriver("<driver><hardware><implementation class='Requested'/></hardware></driver>", Server, "u", "p", "proxy", null, null);

        var definition = MainDefinition.LoadXml(driver.GetHardwareDefinitionXml());
        Assert.Equal("Requested", definition.HardwareDefinition.Base.implementation.@class);
        Assert.Equal(new[] { "ProductID", "MacAddress", "SerialNumber", "FirmwareVersion" }, definition.Base.properties.Single().setting.Select(s => s.name));
        Assert.Matches(new Regex("^565053[0-9A-F]{6}$"), driver.HardwareInformation);
        Assert.NotEqual(driver.HardwareInformation, new VpsHardwareDriver().Also(d => d.SetupNewDriver("<driver/>", Server, "u", "p", null, null, null)).HardwareInformation);
    }

    [Fact]
    public void StartWithoutTheRecorderConfigurationFails()
    {
        var driver = new VpsHardwareDriver();
        driver.SetupNewDriver("<driver/>", Server, "u", "p", null, null, null);
        Assert.ThrowsAny<System.IO.IOException>(() => driver.Start());
    }

    [Fact]
    public void PipeHandsOnDataAndQueuedErrors()
    {
        using (var pipe = new DataPipe("Objects"))
        {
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
        var received = (MessageMetadata)MessageFactory.CreateMessage(sent.ToBytes());
        Assert.Equal((2L, 1234UL), (received.Header.PayloadLength, received.TimeStamp));

        Assert.Throws<ArgumentException>(() => MessageFactory.CreateMessage(new byte[4]));
        Assert.Throws<ArgumentException>(() => MessageFactory.CreateMessage(new byte[MessageHeader.HeaderSize]));
    }

    [Fact]
    public void SettingsUpdatesReportOnlyChangedValues()
    {
        var settings = DriverSettings.Parse("<settings><settings hwid='hardware'><setting name='A' value='1'/><setting name='B' value='2'/></settings></settings>");
        var changes = settings.Update("<settings><settings hwid='hardware'><setting name='A' value='1'/><setting name='B' value='3'/></settings></settings>");

        Assert.Equal(("hardware", "B", "2", "3"), changes.Select(c => (c.Section, c.Name, c.ValueBefore, c.ValueAfter)).Single());
    }
}

internal static class Extensions
{
    public static T Also<T>(this T value, Action<T> action) { action(value); return value; }
}
