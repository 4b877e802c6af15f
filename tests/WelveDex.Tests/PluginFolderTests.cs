/*
 * Checks that the viewer's main form loads plug-ins from the folder named by the PluginsPath
 * setting and then activates them. The test copies this test assembly, which holds FolderPlugin,
 * into a fresh temp folder next to a text file. It builds the form, points the setting at that
 * folder, calls the private LoadPlugins and then ActivatePlugins, and reads the private plug-in
 * list. The finally block disposes the form, restores both changed values and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelveDex.Forms;
using WelveDex.Properties;
using WelveDex.Various;
using Xunit;

namespace WelveDex.Tests
{
    /// <summary>A plug-in of the viewer, loaded from the folder that the PluginsPath setting names.</summary>
    public class FolderPlugin : ViewerPlugin.ViewerPlugin
    {
        /// <summary>
        /// This static counter totals Activate calls across all instances; the test expects 1, so
        /// exactly one instance may be activated.
        /// </summary>
        public static int Activations;
        public override string Name => "FolderPlugin";
        public override void Activate() => Activations++;
    }

    public class PluginFolderTests
    {
        // Needs an X display (the main window is built, not shown). Files that are not .dll are skipped.
        [Fact]
        public void PluginsFromTheSettingsFolderAreCreatedAndActivated()
        {
            // A GUID in "N" format gives each run its own folder name without hyphens.
            var folder = Path.Combine(Path.GetTempPath(), "welvedex-plugins-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var oldPath = Settings.Default.PluginsPath;
            var oldFolder = Program.ApplicationFolder;
            MainViewerForm form = null;
            try
            {
                File.Copy(typeof(FolderPlugin).Assembly.Location, Path.Combine(folder, "FolderPlugin.dll"));
                File.WriteAllText(Path.Combine(folder, "readme.txt"), "not a plug-in");
                // This points the form at the folder holding the viewer assembly; the old value is
                // restored in finally.
                Program.ApplicationFolder = Path.GetDirectoryName(typeof(MainViewerForm).Assembly.Location);
                form = new MainViewerForm(true, new Arguments(new[] { "-nologo" }, true));
                // Set after the form's start-up settings upgrade, as a user edits user.config.
                Settings.Default.PluginsPath = folder;

                Invoke(form, "LoadPlugins");
                Invoke(form, "ActivatePlugins");

                var plugins = (List<ViewerPlugin.IViewerPlugin>)typeof(MainViewerForm)
                    .GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // Assert.Single shows that the text file added no plug-in and that the copied
                // assembly was loaded only once.
                Assert.Equal("FolderPlugin", Assert.Single(plugins).Name);
                Assert.Equal(1, FolderPlugin.Activations);
            }
            finally
            {
                form?.Dispose();
                Settings.Default.PluginsPath = oldPath;
                Program.ApplicationFolder = oldFolder;
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// GetMethod returns null for an unknown name, so a misspelt method fails with a
        /// NullReferenceException.
        /// </summary>
        static void Invoke(MainViewerForm form, string method) =>
            typeof(MainViewerForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
    }
}
