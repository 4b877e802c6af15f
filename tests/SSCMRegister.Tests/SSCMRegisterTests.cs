/*
 * Each case starts SSCMRegister.exe as a separate Mono process against fresh folders under a new
 * temporary root. The folders are a download manager folder, a web folder and a component folder
 * holding src/setup_x64.msi. The constructor points the SSCM registry key at the manager folder
 * before every case. Run passes the registry and path-mapping settings to the child and returns
 * its exit code and standard output. Results are read from manifest.xml in the manager folder,
 * from the generated pages, or from plugin.xml when no manager is registered.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

namespace SSCMRegister.Tests
{
    // Starts SSCMRegister.exe under Mono as installers do. MONO_REGISTRY_PATH points HKLM at a folder of
    // this run, so the download manager (HKLM\SOFTWARE\VideoOS\SSCM\InstalledPath) is a folder made here.
    public class SSCMRegisterTests
    {
        /// <summary>
        /// Registry is static, so every case of the class shares one registry folder while each
        /// gets its own root. That is why SetManager deletes the SSCM key before writing it.
        /// </summary>
        private static readonly string Registry = Path.Combine(Path.GetTempPath(), "sscmreg-" + Guid.NewGuid().ToString("N"), "registry");
        private readonly string root = Path.Combine(Path.GetTempPath(), "sscmreg-" + Guid.NewGuid().ToString("N"));
        private readonly string manager;
        private readonly string site;

        public SSCMRegisterTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
            // The stored InstalledPath ends with a slash; Manifest combines it with manifest.xml
            // all the same.
            manager = Directory.CreateDirectory(Path.Combine(root, "manager")).FullName + "/";
            site = Directory.CreateDirectory(Path.Combine(root, "httpdocs")).FullName;
            Directory.CreateDirectory(Path.Combine(root, "comp", "src"));
            // The referenced installer only has to exist so it can be copied; its content is never
            // checked.
            File.WriteAllText(Path.Combine(root, "comp", "src", "setup_x64.msi"), "msi");
            // The manager is registered with no InterfaceVersion value.
            // InterfaceOneZeroTakesTheOldSystemFormAndHasNoPages sets "1.0" itself.
            SetManager(manager, null);
        }

        private static void SetManager(string installedPath, string interfaceVersion)
        {
            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                // Passing false means no exception when the key is missing. Deleting the whole
                // tree clears an InterfaceVersion left by an earlier case.
                hklm.DeleteSubKeyTree(@"SOFTWARE\VideoOS\SSCM", false);
                // A null path leaves the key absent, which is the case where no download manager
                // is installed.
                if (installedPath == null) return;
                using (var key = hklm.CreateSubKey(@"SOFTWARE\VideoOS\SSCM"))
                {
                    key.SetValue("InstalledPath", installedPath);
                    if (interfaceVersion != null) key.SetValue("InterfaceVersion", interfaceVersion);
                }
            }
        }

        /// <summary>
        /// Writes an args file into the component folder and returns its path. The extra text goes
        /// inside &lt;args&gt;, for example a &lt;pluginconfiguration&gt; element.
        /// &lt;sourcefiles&gt;src&lt;/sourcefiles&gt; names the folder that holds the referenced
        /// installer.
        /// </summary>
        private string WriteArgs(string name, string version, string extra = "")
        {
            string file = Path.Combine(root, "comp", name);
            File.WriteAllText(file, "<args><downloadpage>Default</downloadpage><group>Plug-ins</group><product>MapViewer</product><displayname>Map Viewer</displayname>"
                + "<language>en-US</language><version>" + version + "</version><platform>x64</platform><referencedfile>setup_x64.msi</referencedfile>"
                + "<sourcefiles>src</sourcefiles>" + extra + "</args>");
            return file;
        }

        /// <summary>
        /// Every argument is wrapped in quotes. The working folder is the component folder, so
        /// relative names such as src, config.xml and a bare args.xml resolve there.
        /// </summary>
        private Tuple<int, string> Run(params string[] args)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SSCMRegister.exe") + "\" "
                + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Path.Combine(root, "comp") };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Registry;
            // MONO_IOMAP=all makes Mono ignore case and backslashes in the tool's file paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so the child cannot block
                // on a full output pipe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return Tuple.Create(process.ExitCode, output);
            }
        }

        private XElement Manifest
        {
            // The manifest is reloaded on every access, so it always shows the state after the
            // latest Run.
            get { return XDocument.Load(Path.Combine(manager, "manifest.xml")).Root; }
        }

        private string Page(string culture)
        {
            return File.ReadAllText(Path.Combine(site, "default-" + culture + ".htm"));
        }

        [Fact]
        public void InstallsSystemAndComponentUnderSuppressionAndPublishesWhenItStops()
        {
            string idFile = Path.Combine(root, "suppress.id");
            // startsuppress writes the id file that stopsuppresssilent later removes.
            Assert.Equal(0, Run("startsuppress", idFile).Item1);
            Assert.Equal(0, Run("installsystem", site, "VideoOS", "Video Server").Item1);
            Assert.Equal(0, Run("-i", WriteArgs("args.xml", "2.0"), "installcomponent").Item1);
            // While suppression is on, installs update the manifest but no page is written yet.
            Assert.False(File.Exists(Path.Combine(site, "default-en-US.htm")));

            Assert.Equal(0, Run("stopsuppresssilent", idFile).Item1);

            Assert.False(File.Exists(idFile));
            XElement element = Manifest.Element("element");
            // Platform x64 adds " (64-bit)" to the version, so "2.0" becomes "2.0 (64-bit)". The
            // path attribute names the folder the installer was copied into.
            Assert.Equal("2.0 (64-bit)", (string)element.Attribute("version"));
            Assert.True(File.Exists(Path.Combine((string)element.Attribute("path"), "setup_x64.msi")));
            Assert.Contains("<h1>VideoOS downloads</h1>", Page("en-US"));
            // A page line combines the display name, the language named from en-US and the version
            // with its platform.
            Assert.Contains("Map Viewer (English (United States)) 2.0 (64-bit)", Page("en-US"));
            // The da-DK page is written as well, with a heading of its own.
            Assert.Contains("<h1>Hent fra VideoOS</h1>", Page("da-DK"));
        }

        [Fact]
        public void NoVerbInstallsTheArgsFileOfTheWorkingFolder()
        {
            WriteArgs("args.xml", "2.0");
            // With no arguments the tool takes args.xml from its working folder.
            Assert.Equal(0, Run().Item1);
            Assert.Equal("Plug-ins", (string)Manifest.Element("element").Attribute("group"));
        }

        [Fact]
        public void WithoutAVerbTheInstalledCopyInstallsTheArgsFileNamedWithI()
        {
            // Every SSC* file of the output folder is copied into the manager folder, so a copy of
            // the tool exists there. Run still starts the copy in the output folder.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "SSC*"))
                File.Copy(file, Path.Combine(manager, Path.GetFileName(file)));
            Assert.Equal(0, Run("-i", WriteArgs("named.xml", "3.0")).Item1);
            Assert.Equal("3.0 (64-bit)", (string)Manifest.Element("element").Attribute("version"));
        }

        [Fact]
        public void RemoveComponentFindsThePlatformFromTheInstallerPathAndRemoveGroupTakesAll()
        {
            Run("-i", WriteArgs("a.xml", "2.0"), "installcomponent");
            // The two components differ only in version, and the first manifest element is the 2.0
            // one.
            Run("-i", WriteArgs("b.xml", "3.0"), "installcomponent");
            string path = (string)Manifest.Elements("element").First().Attribute("path");

            // The arguments are installer file name, group, version, language and an empty last
            // value. The platform comes from "setup_x64.msi", so the 2.0 (64-bit) entry matches
            // and its folder is deleted.
            Assert.Equal(0, Run("removecomponent", "setup_x64.msi", "Plug-ins", "2.0", "en-US", "").Item1);
            Assert.Equal(new[] { "3.0 (64-bit)" }, Manifest.Elements("element").Select(e => (string)e.Attribute("version")));
            Assert.False(Directory.Exists(path));

            // Removing a component that is no longer registered fails with exit code 1 and a
            // message naming it.
            var again = Run("removecomponent", "setup_x64.msi", "Plug-ins", "2.0", "en-US", "");
            Assert.Equal(1, again.Item1);
            Assert.Contains("No component Plug-ins 2.0 (64-bit) (32-bit) en-US setup_x64.msi is registered.", again.Item2);

            // removegroup removes every remaining element of the group, here the 3.0 one.
            Assert.Equal(0, Run("removegroup", "Plug-ins").Item1);
            Assert.Empty(Manifest.Elements("element"));
        }

        [Fact]
        public void PagesAndSystemsAreRemovedWithTheirFilesAndUnknownOnesFail()
        {
            // The target folder is created first; installpage writes into it.
            Directory.CreateDirectory(Path.Combine(site, "admin"));
            Run("installsystem", site, "VideoOS", "Video Server");
            // The arguments are system name, id, page name, a file name pattern whose {0} is
            // filled with the culture, and the target folder.
            Assert.Equal(0, Run("installpage", "Video Server", "VideoOS", "Admin", "default-{0}.htm", Path.Combine(site, "admin")).Item1);
            Assert.True(File.Exists(Path.Combine(site, "admin", "default-en-US.htm")));

            Assert.Equal(0, Run("uninstallpage", "Video Server", "Admin").Item1);
            Assert.False(File.Exists(Path.Combine(site, "admin", "default-en-US.htm")));
            // Removing the same page again fails with exit code 1.
            Assert.Equal(1, Run("uninstallpage", "Video Server", "Admin").Item1);

            Assert.Equal(0, Run("uninstallsystem", "Video Server").Item1);
            // uninstallsystem leaves an empty manifest root and deletes the system's pages from
            // the web folder.
            Assert.Empty(Manifest.Elements());
            Assert.False(File.Exists(Path.Combine(site, "default-en-US.htm")));
            // A web folder that does not exist is refused with exit code 1.
            var missing = Run("installsystem", Path.Combine(root, "nosuch"), "VideoOS", "Video Server");
            Assert.Equal(1, missing.Item1);
            Assert.Contains("does not exist", missing.Item2);
        }

        [Fact]
        public void InterfaceOneZeroTakesTheOldSystemFormAndHasNoPages()
        {
            // With InterfaceVersion "1.0", installsystem takes no id argument. The manifest gets
            // only a system and an element, with no page entries. The version keeps no platform
            // suffix.
            SetManager(manager, "1.0");
            Assert.Equal(0, Run("installsystem", site, "Video Server").Item1);
            Assert.Equal(0, Run("-i", WriteArgs("args.xml", "2.0"), "installcomponent").Item1);
            Assert.Equal(new[] { "system", "element" }, Manifest.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("2.0", (string)Manifest.Element("element").Attribute("version"));
        }

        [Fact]
        public void FailedCopyCancelsTheComponent()
        {
            // Replacing ">src<" makes <sourcefiles> name a missing folder, so the copy fails.
            File.WriteAllText(Path.Combine(root, "comp", "bad.xml"), File.ReadAllText(WriteArgs("bad.xml", "2.0")).Replace(">src<", ">nosuch<"));
            var result = Run("-i", Path.Combine(root, "comp", "bad.xml"), "installcomponent");
            Assert.Equal(1, result.Item1);
            Assert.Contains("Internal error:", result.Item2);
            // The failed component leaves no element behind in the manifest.
            Assert.Empty(Manifest.Elements("element"));
        }

        [Fact]
        public void WithoutTheManagerAComponentIsInstalledAsPluginAndUninstalled()
        {
            // The SSCM key is removed, so the tool falls back to the product folder named by
            // InstallPath.
            SetManager(null, null);
            string xpe = Directory.CreateDirectory(Path.Combine(root, "xpe", "httpdocs")).Parent.FullName;
            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var key = hklm.CreateSubKey(@"SOFTWARE\SurveillanceSystem"))
            {
                key.SetValue("InstallPath", xpe);
            }
            // The installer and config.xml are put beside the args files, in the working folder.
            File.Copy(Path.Combine(root, "comp", "src", "setup_x64.msi"), Path.Combine(root, "comp", "setup_x64.msi"));
            File.WriteAllText(Path.Combine(root, "comp", "config.xml"), "<config/>");

            // Without a <pluginconfiguration> element the tool refuses to install when no manager
            // is registered.
            var refused = Run("-i", WriteArgs("args.xml", "2.0"), "installcomponent");
            Assert.Equal(1, refused.Item1);
            Assert.Contains("Download Manager interface not found.", refused.Item2);

            Assert.Equal(0, Run("-i", WriteArgs("plugin.xml", "2.0", "<pluginconfiguration>config.xml</pluginconfiguration>"), "installcomponent").Item1);
            string pluginXml = Path.Combine(xpe, "httpdocs", "plugin.xml");
            XElement plugin = XDocument.Load(pluginXml).Root.Element("plugin");
            // The plugin id joins group, product, language and version: "Plug-ins" + "MapViewer" +
            // "en-US" + "2.0" gives "Plug-insMapVieweren-US2.0".
            Assert.Equal("Plug-insMapVieweren-US2.0", (string)plugin.Attribute("id"));
            Assert.Equal("Plugin/Plug-insMapVieweren-US2.0/setup_x64.msi", plugin.Element("path").Value);

            // uninstallcomponent takes the plugin id and the product, and leaves plugin.xml with
            // no entries.
            Assert.Equal(0, Run("uninstallcomponent", "Plug-insMapVieweren-US2.0", "MapViewer").Item1);
            Assert.Empty(XDocument.Load(pluginXml).Root.Elements());
        }

        [Fact]
        public void MissingValuesAreRefused()
        {
            // removecomponent given one value instead of five is refused with exit code 1.
            var result = Run("removecomponent", "setup_x64.msi");
            Assert.Equal(1, result.Item1);
            Assert.Contains("Incorrect Parameters", result.Item2);

            // An args file without a group is refused with exit code 1.
            File.WriteAllText(Path.Combine(root, "comp", "nogroup.xml"), "<args><product>MapViewer</product></args>");
            result = Run("-i", Path.Combine(root, "comp", "nogroup.xml"), "installcomponent");
            Assert.Equal(1, result.Item1);
            Assert.Contains("Error handling argument xml", result.Item2);
        }
    }
}
