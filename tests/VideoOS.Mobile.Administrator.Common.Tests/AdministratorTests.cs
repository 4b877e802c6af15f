/*
 * Covers the mobile-server administration helpers: a configuration report and audit log driven by
 * an IPropertiesSchema that maps stored setting keys to display names, an item manager that keeps
 * items for registered services, and a scanner that matches services to items. The Schema class
 * uses the three mapping forms: plain keys, indexed arrays with a count key and an index suffix,
 * and groups whose keys start with a prefix and an id. The item manager and scanner tests register
 * services and save items in the shared Configuration.Instance before acting on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.Administrator.Common.Interfaces;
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
            /// <summary>
            /// Each Mapping pairs a display name with a stored key; the report drops User, which is
            /// marked as text, when personal data is excluded, and Password is masked through
            /// ParamMappers.MaskValue.
            /// </summary>
            public IEnumerable<Mapping> SingleProperties { get; } = new[]
            {
                new Mapping("Port", "HttpPort"),
                new Mapping("User", "UserName", isTextProperty: true),
                new Mapping("Password", "Password", ParamMappers.MaskValue)
            };
            /// <summary>
            /// CameraCount gives the number of entries; entry i is read from CameraId{i} and
            /// CameraFps{i} and named by the lambda, so index 0 with id A becomes Camera A.
            /// </summary>
            public IEnumerable<ArrayMapping> ArrayProperties { get; } = new[]
            {
                new ArrayMapping("CameraCount", "CameraId", id => "Camera " + id, new[] { new Mapping("Fps", "CameraFps") })
            };
            /// <summary>
            /// Keys of the form Hub.&lt;id&gt;.&lt;name&gt; are grouped by id, so Hub.7.Address is
            /// reported as "Hub.7 - Address".
            /// </summary>
            public IEnumerable<IdGroupMapping> IdGroupProperties { get; } = new[]
            {
                new IdGroupMapping("Hub.", id => id, new[] { new Mapping("Address", "Address") })
            };
        }

        private class RecordingLog : ILog
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Stores one line per call, origin then text, so the test can count the entries and
            /// check their order.
            /// </summary>
            public void Log(LogContent content, string origin, string text, object dump = null) => Lines.Add(origin + ": " + text);
        }

        /// <summary>
        /// Only the camera fps is a parameter, so two calls differ in that one array value plus
        /// whatever a test changes afterwards.
        /// </summary>
        private static Dictionary<string, string> Settings(string fps) => new Dictionary<string, string>
        {
            ["HttpPort"] = "8081", ["UserName"] = "alice", ["Password"] = "pw",
            ["CameraCount"] = "1", ["CameraId0"] = "A", ["CameraFps0"] = fps,
            ["Hub.7.Address"] = "10.0.0.7"
        };

        [Fact]
        public void ConfigurationReport_NamesMasksAndLeavesOutPersonalData()
        {
            // With excludePersonalData set to true, Port keeps its value, Password shows
            // ParamMappers.Mask, User is left out, and array and group entries get composed names.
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
            // Logger.Instance is shared, so setting Implementer sends every later log call to this
            // recorder.
            Logger.Instance.Implementer = log;
            var changed = Settings("30");
            changed["HttpPort"] = "8091";
            // There are two differences: HttpPort goes from 8081 to 8091 and CameraFps0 from 25 to
            // 30. The single setting is logged as a change with its old and new values, the array
            // entry as updated under its display name, with the port first.
            AuditLogSettings.AuditLog("Mobile 1", new Schema(), Settings("25"), changed);
            Assert.Equal(2, log.Lines.Count);
            Assert.Contains("'Port' changed from '8081' to '8091'", log.Lines[0]);
            Assert.Contains("'Camera A' updated", log.Lines[1]);
        }

        private class ServerControl : System.Windows.Forms.UserControl, IMainUserControl
        {
            public event EventHandler ConfigurationChangedByUser;
            public string DisplayName { get; set; }
            public Guid ServerId { get; set; }
            public void InitDefaultValues() { }
            public void Deinit() { }
            public void ClearContent() { }
            /// <summary>
            /// FillContent copies the item name to DisplayName; UpdateItem writes HttpPort 8081,
            /// which the manager test reads back from the item it added.
            /// </summary>
            public void FillContent(Item item) => DisplayName = item.Name;
            public void UpdateItem(Item item) => item.Properties["HttpPort"] = "8081";
        }

        private class ServerHelper : IItemManagerHelepr<ServerControl>, IPluginDefinition
        {
            public Guid PluginId { get; } = Guid.NewGuid();
            public Guid Kind { get; } = Guid.NewGuid();
            public Guid ServiceType { get; } = Guid.NewGuid();
            public string ServerNameKey => "ServerName";
            public string ServerDefaultName => "Mobile Server";
            public string ItemAlreadyExistsErrorMessage => "Every mobile server has an entry already.";
            public IPluginDefinition ServerDefinitions => this;
            /// <summary>
            /// Takes the instance and name of the first server given; if the list is null, the id
            /// is Guid.Empty and the name is null.
            /// </summary>
            public ServerControl Create(Mode mode, List<Configuration.ServiceURIInfo> servers) =>
                new ServerControl { ServerId = servers?[0].Instance ?? Guid.Empty, DisplayName = servers?[0].Name };
            public Dictionary<string, string> GetConfigurationReportProperties(Dictionary<string, string> properties, string name, bool excludePersonalData) => properties;
            public void AuditLog(Dictionary<string, string> oldSettings, Dictionary<string, string> newSettings, string name) { }
        }

        [Fact]
        public void ItemManager_Init_RenamesDefaultItemsAndAddsOnePerUnlistedService_ThenRefusesAdd()
        {
            var helper = new ServerHelper();
            var east = new Configuration.ServiceURIInfo { Type = helper.ServiceType, Instance = Guid.NewGuid(), Name = "Mobile East", Enabled = true };
            var west = new Configuration.ServiceURIInfo { Type = helper.ServiceType, Instance = Guid.NewGuid(), Name = "Mobile West", Enabled = true };
            // Two services of the helper's type are registered, but only east gets a stored item,
            // and that item still carries the default name Mobile Server.
            Configuration.Instance.RegisterServiceUriInfo(EnvironmentManager.Instance.MasterSite.ServerId, east);
            Configuration.Instance.RegisterServiceUriInfo(EnvironmentManager.Instance.MasterSite.ServerId, west);
            var stored = new Item(new FQID(Configuration.Instance.ServerFQID.ServerId, Guid.Empty, Guid.NewGuid(), FolderType.No, helper.Kind), "Mobile Server");
            stored.Properties["ServerId"] = east.Instance.ToString();
            stored.Properties["ServerIdName"] = "Mobile East";
            Configuration.Instance.SaveItemConfiguration(helper.PluginId, stored);
            var manager = new BaseItemManager<ServerControl, ServerHelper>(helper.Kind, helper, new SimpleLogger());

            // Init is expected to rename the stored item to its service's name and add an item for
            // west, filled through UpdateItem, leaving one item per service.
            manager.Init();

            var items = manager.GetItems().OrderBy(i => i.Name).ToList();
            Assert.Equal(new[] { "Mobile East", "Mobile West" }, items.Select(i => i.Name));
            Assert.Equal(west.Instance.ToString(), items[1].Properties["ServerId"]);
            Assert.Equal("8081", items[1].Properties["HttpPort"]);
            // Once every registered service has an item, ADD is not offered and requesting an add
            // control throws with the helper's message.
            Assert.False(manager.IsContextMenuValid("ADD"));
            Assert.Equal(helper.ItemAlreadyExistsErrorMessage, Assert.Throws<Exception>(() => manager.GenerateAddUserControl(null, null)).Message);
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

            // RemoveItems drops services whose instance matches an item's ServerId, so only free
            // remains; CheckItemForDelete is false for a registered instance and true for an
            // unknown one.
            var services = ServiceScanner.GetRegisteredServices(type);
            Assert.Equal(new[] { free.Instance }, ServiceScanner.RemoveItems(services, new[] { item }).Select(s => s.Instance));
            Assert.False(ServiceScanner.CheckItemForDelete(services, taken.Instance));
            Assert.True(ServiceScanner.CheckItemForDelete(services, Guid.NewGuid()));
        }
    }
}
