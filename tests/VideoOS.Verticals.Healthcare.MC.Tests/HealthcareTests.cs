using System;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.License;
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
        private static readonly Guid Camera = Guid.NewGuid();

        private static void License(Guid pluginId, string type)
        {
            var license = new LicenseInformation { PluginId = pluginId, LicenseType = type, Counter = 2, Expire = DateTime.Now.AddDays(1) };
            license.ItemIdentifications.Add(new LicenseItem { Id = Camera.ToString(), Name = "Ward 3 bed 2" });
            LicenseManager.Instance.SetLicenseInformation(license);
        }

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
            LicenseManager.Instance = new LicenseManager();
            var definition = Start();
            Assert.Empty(definition.ItemNodes);
            Assert.Equal(new[] { "XPPB", "XPSN", "XPFD" }, definition.PluginLicenseRequest.Select(x => x.LicenseType));
            definition.Close();
        }

        [Fact]
        public void OneUnlicensedFeatureKeepsTheWholeBundleHidden()
        {
            LicenseManager.Instance = new LicenseManager();
            License(new Guid("b8c43ca4-eff1-40d9-8ff5-2721498bc56c"), "XPPB");
            License(new Guid("693e7bff-2495-41af-aff9-7e07736342b3"), "XPSN");
            Assert.Empty(Start().ItemNodes); // fall detection (XPFD) is not licensed
        }

        [Fact]
        public void LicensedBundleListsItsVisibleFeaturesAndReportsDevicesAndSettings()
        {
            LicenseManager.Instance = new LicenseManager();
            Configuration.Instance = new Configuration();
            License(new Guid("b8c43ca4-eff1-40d9-8ff5-2721498bc56c"), "XPPB");
            License(new Guid("693e7bff-2495-41af-aff9-7e07736342b3"), "XPSN");
            License(new Guid("22a36f4d-c16a-4bd2-9b3c-d08e56eeb75b"), "XPFD");
            var definition = Start();

            var nodes = definition.ItemNodes;
            Assert.Equal(3, nodes.Count); // the bundle, blurring and sticky notes; fall detection is hidden
            Assert.Equal(new Guid("bdb424a4-ff74-4516-8690-626974d79449"), nodes[0].Kind);
            Assert.All(nodes.Skip(1), n => Assert.Equal(new[] { "GENERIC_WRITE", "GENERIC_READ" }, n.SecurityActions.Select(a => a.Key)));

            var report = nodes[0].ItemManager.GetConfigurationReportProperties(null);
            Assert.Equal("Ward 3 bed 2", report["Devices"]);
            Assert.Equal("5 minutes", report["Blurring timer"]);
            Assert.Equal("General\nWarning", report["Importance levels"]);
            definition.Close();
            LicenseManager.Instance = new LicenseManager();
        }
    }
}
