/*
 * Checks how PluginLicenseManager reads the host's licence for one plugin id and licence type.
 * Without a licence nothing is licensed. With one, saved devices are kept up to the licence
 * counter and split between listed and trial devices.
 */
using System;
using System.Linq;
using VideoOS.Platform.License;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.License;
using VideoOS.Plugins.Common.MC.License;
using VideoOS.Plugins.Common.Platform;
using Xunit;

namespace VideoOS.Plugins.Common.MC.Tests
{
    public class PluginLicenseManagerTests
    {
        /// <summary>
        /// The XPTS type must match the LicenseType that the second test installs.
        /// </summary>
        private static PluginLicenseManager Manager(Guid pluginId)
        {
            var platform = new PlatformProvider();
            return new PluginLicenseManager(pluginId, "XPTS", new LicenseWrapper(platform), platform);
        }

        [Fact]
        public void WithoutALicenceFromTheHostNothingIsLicensed()
        {
            var manager = Manager(Guid.NewGuid());
            Assert.False(manager.IsLicensed);
            Assert.False(manager.IsAnyDeviceLicensed());
            Assert.Empty(manager.GetLicensedDevices());
        }

        [Fact]
        public void SavedDevicesAreCappedAtTheCounterAndNewOnesRunOnTrial()
        {
            var pluginId = Guid.NewGuid();
            var known = Guid.NewGuid();
            // Counter 2 allows two devices; the licence lists one non-trial device, its id written
            // in upper case.
            var license = new LicenseInformation { PluginId = pluginId, LicenseType = "XPTS", Counter = 2, Expire = DateTime.Now.AddDays(10) };
            license.ItemIdentifications.Add(new LicenseItem { Id = known.ToString().ToUpperInvariant(), ItemTrial = false });
            LicenseManager.Instance.SetLicenseInformation(license);
            var manager = Manager(pluginId);

            var added = Guid.NewGuid();
            manager.SaveLicensedDevices(new[] { new DeviceEntry(added, "B"), new DeviceEntry(known, "A"), new DeviceEntry(Guid.NewGuid(), "C") });

            // The saved order is kept and the third device falls beyond the counter of 2; the new
            // device counts as trial and the listed one as active.
            Assert.Equal(new[] { added, known }, manager.GetAssignedDevices().Select(d => d.DeviceId));
            Assert.Equal(1, manager.TrialDevicesNumber);
            Assert.Equal(1, manager.ActiveDevicesNumber);
            Assert.True(manager.IsDeviceLicensed(added) && manager.IsDeviceLicensed(known));
        }
    }
}
