/*
 * Builds a temporary product folder and an external plugin folder, and points the registry values
 * the helper reads at them. It then writes a plugin.xml that already lists an entry with the new
 * plugin's name and subtitle, plus one unrelated entry. It calls InstallPlugin and then
 * UnInstallPlugin directly. After each call it checks the plugin.xml entries and which copied
 * files exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;
using Helper = SSCMPluginInstallHelper.SSCMPluginInstallHelper;

namespace SSCMPluginInstallHelper.Tests
{
    // Runs under Mono: MONO_REGISTRY_PATH points HKLM at a folder of this test, and the run settings
    // set MONO_IOMAP=all so the helper's backslash paths map to folders.
    public class InstallPluginTests
    {
        [Fact]
        public void InstallPublishesThePluginAndUninstallRemovesIt()
        {
            string root = Path.Combine(Path.GetTempPath(), "sscm-" + Guid.NewGuid().ToString("N"));
            // The helper runs inside this process, so the registry redirection has to be set in
            // this process's environment.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            string xpe = Directory.CreateDirectory(Path.Combine(root, "xpe")).FullName;
            string xpco = Directory.CreateDirectory(Path.Combine(root, "xpco")).FullName;
            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                // InstallPath is read as the product folder. The helper puts httpdocs and the
                // Plugin folder below it.
                using (var key = hklm.CreateSubKey(@"SOFTWARE\SurveillanceSystem")) key.SetValue("InstallPath", xpe);
                // ExternalPluginPath receives a copy of the configuration file and of the package.
                using (var key = hklm.CreateSubKey(@"SOFTWARE\VideoOS\Server\Installation")) key.SetValue("ExternalPluginPath", xpco);
            }
            string pluginXml = Path.Combine(Directory.CreateDirectory(Path.Combine(xpe, "httpdocs")).FullName, "plugin.xml");
            // The entry "old" has the same name and subtitle as the entry being installed, and it
            // is gone after the install. The entry "other" has a different name and stays.
            File.WriteAllText(pluginXml, "<plugins><plugin id=\"old\"><name>Addon 1.0</name><subtitle>Shop</subtitle><path>Plugin/old/a.zip</path></plugin>"
                + "<plugin id=\"other\"><name>Other</name><subtitle>Shop</subtitle><path>x</path></plugin></plugins>");
            string package = Path.Combine(root, "addon.zip");
            string config = Path.Combine(root, "config.xml");
            // The package is only copied, never unpacked, so any content will do.
            File.WriteAllText(package, "zip");
            File.WriteAllText(config, "<config/>");
            var entry = new XmlDocument();
            // The entry's relative path "addon.zip" is rewritten on install to
            // "Plugin/AddonShop1.0/addon.zip", the folder named by the plugin id.
            entry.LoadXml("<plugin id=\"AddonShop1.0\"><name>Addon 1.0</name><subtitle>Shop</subtitle><path>addon.zip</path></plugin>");

            // On failure the helper's LastError text becomes the assertion message.
            Assert.True(Helper.InstallPlugin(entry.DocumentElement, "AddonShop1.0", package, config, "Shop", "Shop.xml"), Helper.LastError);

            var plugins = XDocument.Load(pluginXml).Root.Elements("plugin").ToList();
            // The new entry is appended after the entries that were kept, so "other" comes first.
            Assert.Equal(new[] { "other", "AddonShop1.0" }, plugins.Select(p => (string)p.Attribute("id")));
            Assert.Equal("Plugin/AddonShop1.0/addon.zip", plugins[1].Element("path").Value);
            // The configuration file is copied as pluginconfiguration.xml into Plugin/Shop, the
            // folder named by the fifth argument.
            Assert.True(File.Exists(Path.Combine(xpe, "Plugin", "Shop", "pluginconfiguration.xml")));
            Assert.True(File.Exists(Path.Combine(xpe, "httpdocs", "Plugin", "AddonShop1.0", "addon.zip")));
            // The sixth argument names the configuration copy placed in the external plugin
            // folder.
            Assert.True(File.Exists(Path.Combine(xpco, "Shop.xml")));
            Assert.True(File.Exists(Path.Combine(xpco, "addon.zip")));

            // Uninstall takes the id, the configuration folder name and the external configuration
            // file name, the same values used by the install.
            Assert.True(Helper.UnInstallPlugin("AddonShop1.0", "Shop", "Shop.xml"), Helper.LastError);

            Assert.Equal(new[] { "other" }, XDocument.Load(pluginXml).Root.Elements("plugin").Select(p => (string)p.Attribute("id")));
            Assert.False(Directory.Exists(Path.Combine(xpe, "Plugin", "Shop")));
            Assert.False(Directory.Exists(Path.Combine(xpe, "httpdocs", "Plugin", "AddonShop1.0")));
            Assert.False(File.Exists(Path.Combine(xpco, "Shop.xml")));
            // Uninstall deletes Shop.xml but leaves the package copy in the external plugin
            // folder.
            Assert.True(File.Exists(Path.Combine(xpco, "addon.zip")));
        }
    }
}
