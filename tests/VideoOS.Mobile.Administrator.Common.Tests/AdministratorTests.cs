using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.Administrator.Common.Utilities;
using VideoOS.Mobile.Management;
using VideoOS.Mobile.Mappings;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Platform;
using Xunit;

namespace VideoOS.Mobile.Administrator.Common.Tests
{
    public class AdministratorTests
    {
        private class Schema : IPropertiesSchema
        {
            public IEnumerable<Mapping> SingleProperties { get; } = new[]
            {
                new Mapping("Port", "HttpPort"),
                new Mapping("User", "UserName", isTextProperty: true),
                new Mapping("Password", "Password", ParamMappers.MaskValue)
            };
            public IEnumerable<ArrayMapping> ArrayProperties { get; } = new[]
            {
                new ArrayMapping("CameraCount", "CameraId", id => "Camera " + id, new[] { new Mapping("Fps", "CameraFps") })
            };
            public IEnumerable<IdGroupMapping> IdGroupProperties { get; } = new[]
            {
                new IdGroupMapping("Hub.", id => id, new[] { new Mapping("Address", "Address") })
            };
        }

        private class RecordingLog : ILog
        {
            public readonly List<string> Lines = new List<string>();
            public void Log(LogContent content, string origin, string text, object dump = null) => Lines.Add(origin + ": " + text);
        }

        private static Dictionary<string, string> Settings(string fps) => new Dictionary<string, string>
        {
            ["HttpPort"] = "8081", ["UserName"] = "alice", ["Password"] = "pw",
            ["CameraCount"] = "1", ["CameraId0"] = "A", ["CameraFps0"] = fps,
            ["Hub.7.Address"] = "10.0.0.7"
        };

        [Fact]
        public void ConfigurationReport_NamesMasksAndLeavesOutPersonalData()
        {
            var report = ConfigurationReport.GetConfigurationReport(Settings("25"), new Schema(), true);
            Assert.Equal("8081", report["Port"]);
            Assert.Equal(ParamMappers.Mask, report["Password"]);
            Assert.False(report.ContainsKey("User"));
            Assert.Equal("25", report["Camera A - Fps"]);
            Assert.Equal("10.0.0.7", report["Hub.7 - Address"]);
            Assert.True(ConfigurationReport.GetConfigurationReport(Settings("25"), new Schema(), false).ContainsKey("User"));
        }

        [Fact]
        public void AuditLog_WritesChangedSettingsAndUpdatedEntries()
        {
            var log = new RecordingLog();
            Logger.Instance.Implementer = log;
            var changed = Settings("30");
            changed["HttpPort"] = "8091";
            AuditLogSettings.AuditLog("Mobile 1", new Schema(), Settings("25"), changed);
            Assert.Equal(2, log.Lines.Count);
            Assert.Contains("'Port' changed from '8081' to '8091'", log.Lines[0]);
            Assert.Contains("'Camera A' updated", log.Lines[1]);
        }

        [Fact]
        public void ServiceScanner_OffersRegisteredServicesWithoutItems()
        {
            var type = Guid.NewGuid();
            var taken = new Configuration.ServiceURIInfo { Type = type, Instance = Guid.NewGuid(), Enabled = true };
            var free = new Configuration.ServiceURIInfo { Type = type, Instance = Guid.NewGuid(), Enabled = true };
            Configuration.Instance.RegisterServiceUriInfo(EnvironmentManager.Instance.MasterSite.ServerId, taken);
            Configuration.Instance.RegisterServiceUriInfo(EnvironmentManager.Instance.MasterSite.ServerId, free);
            var item = new Item(new FQID(), "Mobile 1");
            item.Properties["ServerId"] = taken.Instance.ToString();

            var services = ServiceScanner.GetRegisteredServices(type);
            Assert.Equal(new[] { free.Instance }, ServiceScanner.RemoveItems(services, new[] { item }).Select(s => s.Instance));
            Assert.False(ServiceScanner.CheckItemForDelete(services, taken.Instance));
            Assert.True(ServiceScanner.CheckItemForDelete(services, Guid.NewGuid()));
        }
    }
}
