/*
 * Starts a single-instance WinForms application: it first installs an assembly resolver that loads
 * missing DLLs from the QS folder under Common Program Files, then hands control to a VisualBasic
 * single-instance controller. On the first launch it reads the installed version, and only when
 * the major number is at least 20 does it apply the skin, create the main form and run each
 * command-line argument as a command. A later launch forwards its arguments to the running
 * instance, or shows the main form when it has none. The version comes from Hotfix.ini when that
 * file exists, otherwise from the entry assembly, with the full string set only if the registry
 * install path holds QsUpdater.exe.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.UserSkins;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using Microsoft.VisualBasic.ApplicationServices;
using QsControlPanel.Forms;
using System.Collections.ObjectModel;

namespace QsControlPanel
{
    static class QsControlPanelApplication
    {
        /// <summary>
        /// Read once from the entry assembly's file version info and used as the caption of message
        /// boxes.
        /// </summary>
        public static readonly string CompanyName = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).CompanyName;
        
        [STAThread]
        static void Main(string[] args)
        {
            // Registered before Run so that assemblies first needed by Run, the startup handlers
            // or the forms can already be found by CurrentDomain_AssemblyResolve.
            Trick();
            
            Run(args);
        }
        
        static void Trick()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        static void Run(string[] args)
        {
            Application.EnableVisualStyles();
            // Must be called before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            // Passing true makes a second launch raise StartupNextInstance in the running process
            // instead of starting another copy.
            SingleInstanceController controller = new SingleInstanceController(true);
            controller.Startup += Startup;
            controller.StartupNextInstance += StartupNextInstance;
            controller.Run(args);
        }

        static void Startup(object sender, StartupEventArgs e)
        {
            int version = 0;
            string completeVersion;
            ReadQsCurrentVersion(out version, out completeVersion);
            // Below major version 20, no skin, main form or command is set up.
            if (version >= 20)
            {
                BonusSkins.Register();
                SkinManager.EnableFormSkins();
                // Falls back to "DevExpress Style" when the registry value is absent.
                UserLookAndFeel.Default.SetSkinStyle(Registry.GetValue(@"HKEY_CURRENT_USER\Software\TorteLor", "LookAndFeel", "DevExpress Style") as string);
                FormMain mainForm = new FormMain(completeVersion);
                // The /silent check is case-insensitive and can match any argument.
                mainForm.HideOnLoad = ContainsParam(e.CommandLine, "/silent");
                (sender as SingleInstanceController).SetForm(mainForm);
                
                // Every argument, /silent included, is passed to Commands.Run.
                ExecuteParameters(sender as SingleInstanceController, e.CommandLine);
            }
        }

        static void StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
            SingleInstanceController controller = sender as SingleInstanceController;
            // Loading stays true while OnStartup runs, so a launch arriving before the main form
            // exists is dropped.
            if (controller.Loading)
            {
                return;
            }
            if (e.CommandLine.Count > 0)
            {
                ExecuteParameters(controller, e.CommandLine);
                return;
            }
            // A second launch without arguments brings up the existing main form.
            Core.Application.QsControlPanelMainForm.Show();
        }

        public static void ReadQsCurrentVersion(out int version, out string completeVersion)
        {
            version = 0;
            completeVersion = "0.0.0";
            string filehotfix = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "QS"), "Hotfix.ini");
            if (File.Exists(filehotfix))
            {
                string[] lines = File.ReadAllLines(filehotfix, System.Text.Encoding.Default);
                foreach (string line in lines)
                {
                    if (line.StartsWith("CompleteVersion", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Example: "CompleteVersion=21.3.7" gives completeVersion "21.3.7" and
                        // version 21; a non-numeric first part leaves version 0.
                        completeVersion = line.Split('=')[1];
                        int.TryParse(completeVersion.Split('.')[0], out version);
                        break;
                    }
                }
            }
            else
            {
                // Without Hotfix.ini, version starts as the assembly major, and completeVersion
                // stays "0.0.0" unless the registry key and exe are both found.
                AssemblyName tAssemblyName = Assembly.GetEntryAssembly().GetName();
                version = tAssemblyName.Version.Major;
                string majorVersion = version.ToString();
                // Example: major 21 gives "SOFTWARE\TorteLor\QsUpdater21".
                string installDir = string.Format(@"{0}{1}", @"SOFTWARE\TorteLor\QsUpdater", majorVersion);
                using (RegistryKey tRegistryKey = Registry.LocalMachine.OpenSubKey(installDir))
                {
                    if (tRegistryKey != null)
                    {
                        string tInstallDir = tRegistryKey.GetValue("InstallDir", "").ToString();
                        if (!string.IsNullOrEmpty(tInstallDir))
                        {
                            tInstallDir += @"\QsUpdater.exe";
                            if (File.Exists(tInstallDir))
                            {
                                // version is reused as scratch for the minor and build parts, then
                                // reset to the major below.
                                version = tAssemblyName.Version.Minor;
                                string minorVersion = version.ToString();
                                version = tAssemblyName.Version.Build;
                                string buildVersion = version.ToString();
                                completeVersion = string.Format("{0}.{1}.{2}", majorVersion, minorVersion, buildVersion);
                                int.TryParse(majorVersion, out version);
                            }
                        }
                    }
                }
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly assembly = null;
            string fileName;
            // Example: "DevExpress.Utils, Version=..." becomes "DevExpress.Utils.dll"; a name
            // without a comma gets ".dll" appended unless it already ends with it.
            int index = e.Name.IndexOf(',');
            if (index > 0)
            {
                fileName = e.Name.Substring(0, index) + ".dll";
            }
            else
            {
                fileName = e.Name;
                if (!e.Name.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase))
                {
                    fileName += ".dll";
                }
            }

            string filePath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "QS"), fileName);
            if (File.Exists(filePath))
            {
                assembly = Assembly.LoadFrom(filePath);
            }
            // Returns null when the file is absent, so the runtime reports the load failure as
            // usual.
            return assembly;
        }
    
        private static bool ContainsParam(ReadOnlyCollection<string> args, string paramName)
        {
            return args.Any(i => i.Equals(paramName, StringComparison.InvariantCultureIgnoreCase));
        }
        
        private static void ExecuteParameters(SingleInstanceController si, ReadOnlyCollection<string> args)
        {
            foreach (string arg in args)
            {
                Core.Application.Commands.Run(arg);
            }
        }
    }
    
    class SingleInstanceController : WindowsFormsApplicationBase
    {
        internal SingleInstanceController(bool singleInstance)
        {
            IsSingleInstance = singleInstance;
        }

        internal bool Loading { get; private set; }

        internal void SetForm(FormMain form)
        {
            MainForm = form;
            Core.Application.QsControlPanelMainForm = form;
        }

        protected override bool OnStartup(StartupEventArgs eventArgs)
        {
            // Loading brackets base.OnStartup, which raises Startup, so StartupNextInstance can
            // tell that setup is still under way.
            Loading = true;

            bool returnValue = base.OnStartup(eventArgs);

            Loading = false;
            
            return returnValue;
        }
    }
}
