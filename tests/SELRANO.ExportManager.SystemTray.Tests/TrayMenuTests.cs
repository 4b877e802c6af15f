using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Xunit;

namespace SELRANO.ExportManager.SystemTray.Tests
{
    /// <summary>
    /// The tray menu's actions that need no service status (Mono's ServiceController has none): start, stop and restart run the
    /// elevated helper with the verb and the service name, and "Exported Data Manager" starts the data manager, both from the tray's folder.
    /// </summary>
    public class TrayMenuTests
    {
        private static readonly Type Icon = Assembly.Load("ER.SmartExportManager.SystemTray").GetType("SELRANO.ExportManager.SystemTray.ExportManagerServerManagerIcon");

        private static void Call(string method) => Icon.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

        [Fact]
        public void ServiceActionsRunTheHelperWithTheirVerbAndTheDataManagerIsStartedByName()
        {
            string folder = (string)Icon.GetProperty("AssemblyDirectory").GetValue(null);
            string log = Path.Combine(Path.GetTempPath(), "tray-037-" + Guid.NewGuid().ToString("N") + ".log");
            string helper = Path.Combine(folder, "Smart Export Service Manager.exe"), dataManager = Path.Combine(folder, "Smart Export Data Manager.exe");
            Call("StartService"); // the built helper: it cannot control the service here and ends with its error
            string[] programs = { helper, dataManager };
            byte[][] built = programs.Select(p => File.Exists(p) ? File.ReadAllBytes(p) : null).ToArray();
            try
            {
                foreach (string program in programs)
                {
                    File.WriteAllText(program, "#!/bin/sh\necho \"$(basename \"$0\") $*\" >> '" + log + "'\n");
                    Process.Start("chmod", "+x '" + program + "'").WaitForExit();
                }

                Call("StartService");
                Call("StopService");
                Call("RestartService");
                Call("StartExportDataManager");

                Assert.True(SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllLines(log).Length == 4, 30000));
                Assert.Equal(new[] { "Smart Export Service Manager.exe start SmartExportManagerService", "Smart Export Service Manager.exe stop SmartExportManagerService",
                    "Smart Export Service Manager.exe restart SmartExportManagerService", "Smart Export Data Manager.exe" }, File.ReadAllLines(log).Select(l => l.Trim()));
            }
            finally
            {
                for (int i = 0; i < programs.Length; i++)
                {
                    if (built[i] != null)
                        File.WriteAllBytes(programs[i], built[i]);
                    else
                        File.Delete(programs[i]);
                }
                File.Delete(log);
            }
        }

        /// <summary>
        /// The menu's service version line reads ExportManagerService.exe in the tray's folder (the tray started there, as installed);
        /// under Mono ContextMenus.Create stops before it at the service status, so the file it reads is checked: the service the tray controls.
        /// </summary>
        [Fact]
        public void TheFileTheServiceVersionIsReadFromIsTheServiceTheTrayControls()
        {
            string file = (string)Icon.GetProperty("AssemblyDirectory").GetValue(null) + @"\ExportManagerService.exe";
            Type installerType = Assembly.LoadFrom(file.Replace('\\', '/')).GetTypes().Single(t => t.IsDefined(typeof(RunInstallerAttribute), false));
            var installer = (Installer)Activator.CreateInstance(installerType);

            Assert.Contains(installer.Installers.OfType<ServiceInstaller>(), i => i.ServiceName == (string)Icon.GetField("SERVICE_NAME").GetValue(null));
            Assert.NotEmpty(FileVersionInfo.GetVersionInfo(file).ProductVersion);
        }
    }
}
