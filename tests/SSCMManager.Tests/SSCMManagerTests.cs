/*
 * Runs SSCMManager's Main three times against an HKLM redirected to a temporary folder and one
 * manifest file. The first run has no manager key and must open no window. The second run has a
 * key naming a folder with a valid manifest and must open one list window. The third run uses a
 * broken manifest and must show a message box. RunMain turns each run into entries of the form
 * "window title:what it showed".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SSCMManager.Tests
{
    // Runs SSCMManager's Main in this process (an X display is needed: DISPLAY, as .ci/run sets it).
    // Each window it opens is noted and closed once the message loop is idle.
    public class SSCMManagerTests
    {
        /// <summary>
        /// The Idle handler is attached before Main starts, so the message loop Main enters can
        /// end: each time the loop goes idle, every open form is recorded and closed.
        /// </summary>
        private static List<string> RunMain()
        {
            var seen = new List<string>();
            EventHandler close = (s, e) =>
            {
                // ToList copies the open forms first, because closing a form removes it from
                // Application.OpenForms while the loop is still enumerating it.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    ListView list = form.Controls.OfType<ListView>().FirstOrDefault();
                    // A list window records its item texts, as in "Download Manager:Video
                    // Server,Plug-ins". A window without a ListView records its form type, as in
                    // "Download Manager:MessageBoxForm".
                    seen.Add(form.Text + ":" + (list == null ? form.GetType().Name : string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text))));
                    form.Close();
                }
            };
            Application.Idle += close;
            try
            {
                // Invoke blocks until the message loop inside Main has ended, so the list of
                // entries is complete when this call returns.
                Assembly.Load("SSCMManager").GetType("SSCMManager.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            finally
            {
                // The handler is detached even when Main throws, so the next RunMain does not
                // record each window twice.
                Application.Idle -= close;
            }
            return seen;
        }

        [Fact]
        public void ShowsTheComponentsOrTheManifestErrorAndNothingWithoutAManager()
        {
            string root = Path.Combine(Path.GetTempPath(), "sscmman-" + Guid.NewGuid().ToString("N"));
            // Main runs inside this process, so the variable is set here. The registry key written
            // below lands under this run's folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            string manager = Directory.CreateDirectory(Path.Combine(root, "manager")).FullName;
            string manifest = Path.Combine(manager, "manifest.xml");
            // The expected list shows only the system name and the group "Plug-ins". The element
            // that carries command and action attributes is not listed.
            File.WriteAllText(manifest, "<sscm><system name=\"Video Server\" id=\"VideoOS\" path=\"/tmp\" /><element group=\"Plug-ins\" product=\"Map Viewer\" version=\"2.0\" language=\"en-US\" path=\"/tmp\" />"
                + "<element group=\"Pending\" product=\"x\" command=\"1\" action=\"add\" /></sscm>");

            // With no InstalledPath value in the registry, Main opens no window at all.
            Assert.Empty(RunMain());

            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var key = hklm.CreateSubKey(@"SOFTWARE\VideoOS\SSCM"))
            {
                key.SetValue("InstalledPath", manager);
            }
            Assert.Equal(new[] { "Download Manager:Video Server,Plug-ins" }, RunMain());

            // "<sscm>" is unterminated XML, so loading the manifest fails and the only window left
            // is the message box.
            File.WriteAllText(manifest, "<sscm>");
            Assert.Equal("Download Manager:MessageBoxForm", RunMain().Single());
        }
    }
}
