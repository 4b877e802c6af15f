/*
 * Checks what the healthcare plug-in definition builds from the licences in the host's shared
 * singletons. Each test first replaces LicenseManager.Instance, and sometimes
 * Configuration.Instance, with a fresh one. It then registers licences through License and builds
 * the definition with Start. The tests read the definition's nodes, licence requests and
 * configuration report. The last one drives the bundle's camera view model through reflection,
 * using Answer to reply to each modal dialog before the command that opens it runs.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Input;
using VideoOS.Platform;
using VideoOS.Platform.License;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.Common.MC.License;
using VideoOS.Verticals.Common.MC.Plugins;
using VideoOS.Verticals.Healthcare.MC;
using Xunit;

namespace VideoOS.Verticals.Healthcare.MC.Tests
{
    // The tests share the host stand-in's singletons (environment, licences, configuration), so they run one at a time.
    [CollectionDefinition("host", DisableParallelization = true)]
    public class HostCollection { }

    [Collection("host")]
    public class HealthcareTests
    {
        /// <summary>
        /// One camera id is shared by every test. Each licence lists it as its only device, and the
        /// last test also registers a camera item with this id, so the picker treats it as already
        /// added.
        /// </summary>
        private static readonly Guid Camera = Guid.NewGuid();

        private static void License(Guid pluginId, string type)
        {
            // Counter = 2 is what the last test relies on: the listed camera plus one picked
            // camera use up both, so CanAddDevice turns false.
            var license = new LicenseInformation { PluginId = pluginId, LicenseType = type, Counter = 2, Expire = DateTime.Now.AddDays(1) };
            license.ItemIdentifications.Add(new LicenseItem { Id = Camera.ToString(), Name = "Ward 3 bed 2" });
            LicenseManager.Instance.SetLicenseInformation(license);
        }

        /// <summary>
        /// Callers must set LicenseManager.Instance and register licences before calling this,
        /// because the licences present when Init runs decide which nodes it adds.
        /// </summary>
        private static HealthcareMcPluginDefinition Start()
        {
            EnvironmentManager.Instance.EnvironmentType = EnvironmentType.Normal;
            var definition = new HealthcareMcPluginDefinition();
            definition.Init();
            return definition;
        }

        [Fact]
        public void UnlicensedVerticalAddsNoNodesButRequestsEachFeaturesLicence()
        {
            // A fresh manager drops licences registered by earlier tests in the collection, so
            // none of the three features is licensed here.
            LicenseManager.Instance = new LicenseManager();
            var definition = Start();
            Assert.Empty(definition.ItemNodes);
            // The definition requests one licence per feature, and the order is checked too, so
            // reordering the features breaks this assertion.
            Assert.Equal(new[] { "XPPB", "XPSN", "XPFD" }, definition.PluginLicenseRequest.Select(x => x.LicenseType));
            definition.Close();
        }

        [Fact]
        public void OneUnlicensedFeatureKeepsTheWholeBundleHidden()
        {
            LicenseManager.Instance = new LicenseManager();
            // Each feature has its own plug-in id and licence type, and the same pairs recur in
            // the later tests.
            License(new Guid("b8c43ca4-eff1-40d9-8ff5-2721498bc56c"), "XPPB");
            License(new Guid("693e7bff-2495-41af-aff9-7e07736342b3"), "XPSN");
            Assert.Empty(Start().ItemNodes); // fall detection (XPFD) is not licensed
        }

        [Fact]
        public void LicensedBundleListsItsVisibleFeaturesAndReportsDevicesAndSettings()
        {
            LicenseManager.Instance = new LicenseManager();
            // A fresh configuration means the report below shows the values given when nothing has
            // been saved.
            Configuration.Instance = new Configuration();
            License(new Guid("b8c43ca4-eff1-40d9-8ff5-2721498bc56c"), "XPPB");
            License(new Guid("693e7bff-2495-41af-aff9-7e07736342b3"), "XPSN");
            License(new Guid("22a36f4d-c16a-4bd2-9b3c-d08e56eeb75b"), "XPFD");
            var definition = Start();

            var nodes = definition.ItemNodes;
            Assert.Equal(3, nodes.Count); // the bundle, blurring and sticky notes; fall detection is hidden
            // The bundle node comes first and is identified by its Kind.
            Assert.Equal(new Guid("bdb424a4-ff74-4516-8690-626974d79449"), nodes[0].Kind);
            Assert.Equal(("VideoOS Healthcare", "Healthcare", "Hospital Assist"), (definition.Name, definition.SharedNodeName, nodes[0].NodeName));
            // Every node after the bundle must offer exactly these two security actions, in this
            // order.
            Assert.All(nodes.Skip(1), n => Assert.Equal(new[] { "GENERIC_WRITE", "GENERIC_READ" }, n.SecurityActions.Select(a => a.Key)));

            // The device list comes from the licence items' names, and multiple importance levels
            // are joined with a newline.
            var report = nodes[0].ItemManager.GetConfigurationReportProperties(null);
            Assert.Equal("Ward 3 bed 2", report["Devices"]);
            Assert.Equal("5 minutes", report["Blurring timer"]);
            Assert.Equal("General\nWarning", report["Importance levels"]);
            definition.Close();
            // Resetting here keeps these licences out of later tests.
            LicenseManager.Instance = new LicenseManager();
        }
    
        /// <summary>Answers the next modal dialog on this thread, as the user would.</summary>
        private static void Answer(Action<Form> answer)
        {
            // A WinForms timer ticks through this thread's message loop, which ShowDialog keeps
            // running, so the callback fires while the command that opened the dialog is still
            // blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The timer polls every 100 ms and does nothing until a modal form is open.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (form == null) return;
                // Stopping the timer first means the dialog is answered only once.
                timer.Stop();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>
        /// GetProperty returns null for an unknown name, so a misspelt name fails here with a
        /// NullReferenceException.
        /// </summary>
        private static object Get(object o, string name) => o.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact] // needs DISPLAY: the picker and the confirmation are WinForms dialogs
        public void LicensedCameraPageAddsAPickedCameraRemovesOneAndSavesTheLicensedSet()
        {
            LicenseManager.Instance = new LicenseManager();
            Configuration.Instance = new Configuration();
            License(new Guid("b8c43ca4-eff1-40d9-8ff5-2721498bc56c"), "XPPB");
            License(new Guid("693e7bff-2495-41af-aff9-7e07736342b3"), "XPSN");
            License(new Guid("22a36f4d-c16a-4bd2-9b3c-d08e56eeb75b"), "XPFD");
            var other = Guid.NewGuid();
            // Both cameras sit on the master site; only the first is in the licence, so the second
            // is the one the picker can offer.
            foreach (var camera in new[] { Tuple.Create(Camera, "Ward 3 bed 2"), Tuple.Create(other, "Ward 4 bed 1") })
                Configuration.Instance.AddSystemItem(new Item(new FQID(EnvironmentManager.Instance.MasterSite.ServerId, Guid.Empty, camera.Item1, FolderType.No, Kind.Camera), camera.Item2));
            var definition = Start();
            var manager = (BundleItemManager)definition.ItemNodes[0].ItemManager;
            // The bundle's page (ConfigurationPage) holds a WPF control, a type Mono lacks, so the page cannot load here:
            // its view model is made as the page's CreateViewModel makes it, and used as the control would.
            object Field(string name) => typeof(BundleItemManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
            // Reusing the manager's own licence manager lets the view model see the licences
            // registered above.
            var licenseManager = (ILicensedDevicesManager)Field("_licenseManager");
            // The constructor is non-public, and its argument order must match exactly, or
            // CreateInstance throws MissingMethodException.
            var viewModel = (ConfigurationPageViewModel)Activator.CreateInstance(
                typeof(HealthcareMcPluginDefinition).Assembly.GetType("VideoOS.Verticals.Healthcare.MC.Bundles.HospitalAssist.ViewModels.HospitalAssistConfigurationViewModel"),
                BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { manager.Bundle, new VideoOS.Plugins.Common.CamerasEntryProvider(), new AuditLog.HealthcareAuditLogger((VideoOS.Plugins.Common.AuditLog.ILoggerProvider)Field("_loggerProvider")),
                    new OEM.HealthcareOemResourcesController(), licenseManager }, null);
            // Fill loads the devices from the licence, so only the one licensed camera is visible
            // at first.
            viewModel.Fill();
            string Visible() => string.Join(", ", ((System.Collections.IEnumerable)Get(viewModel, "VisibleDevices")).Cast<object>().Select(d => Get(d, "DeviceName")));
            Assert.Equal("Ward 3 bed 2", Visible());

            string offered = null;
            // Answer must be armed before Execute, because Execute blocks inside the picker's
            // modal dialog.
            Answer(form =>
            {
                var tree = form.Controls.OfType<VideoOS.Platform.UI.ItemPickerUserControl>().Single().Controls.OfType<TreeView>().Single();
                offered = string.Join(", ", tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The test picks the first offered node and closes the dialog with OK, as a user
                // confirming the choice would.
                tree.SelectedNode = tree.Nodes[0];
                form.DialogResult = DialogResult.OK;
            });
            ((ICommand)Get(viewModel, "AddDevice_OnClick")).Execute(null);
            Assert.Equal("Ward 4 bed 1", offered); // the camera already added is not offered again
            Assert.Equal("Ward 3 bed 2, Ward 4 bed 1", Visible());
            Assert.Equal(false, Get(viewModel, "CanAddDevice")); // both licences used

            // Selecting the first visible device, Ward 3 bed 2, makes it the one that
            // RemoveDevice_OnClick removes.
            viewModel.GetType().GetProperty("SelectedItem").SetValue(viewModel, ((System.Collections.IList)Get(viewModel, "VisibleDevices"))[0]);
            // Button texts may carry an "&" mnemonic, so it is stripped before comparing with
            // "Yes".
            Answer(form => form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            ((ICommand)Get(viewModel, "RemoveDevice_OnClick")).Execute(null);
            Assert.Equal("Ward 4 bed 1", Visible());

            Assert.True(viewModel.Save());
            var saved = LicenseManager.Instance.GetSavedLicenseInformation(new Guid("b8c43ca4-eff1-40d9-8ff5-2721498bc56c"), "XPPB");
            // Guid.ToString gives lower case, so the expected id is upper-cased to match what Save
            // stored for the remaining camera.
            Assert.Equal(new[] { other.ToString().ToUpperInvariant() }, saved.ItemIdentifications.Select(i => i.Id));
            definition.Close();
            LicenseManager.Instance = new LicenseManager();
        }
    }
}
