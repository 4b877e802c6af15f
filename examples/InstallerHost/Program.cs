// Example host: does the installer's part for one installer plug-in and no more.
// Loads the plug-in assembly named on the command line, creates its task, and calls the installer's steps:
//   validate:  Initialize, CheckPrequisite
//   install:   Initialize, CheckPrequisite, Install, Run (package step + the task's own work), Finalize
//   uninstall: Initialize, Uninstall, and Run for an uninstaller task (MSIUninstallerTask)
//   pages:     for a page provider: asks its warning-page subscribers, then opens the installer wizard with its pages
//              and page actions and goes Next through them (WinForms: needs a display, e.g. Xvfb); -t Page1,Page2 adds
//              pages the installer creates by type name (plug-ins without a page provider)
//   license:   the licence step: creates the plug-in's licence provider (LicenseProviderBase), makes it the installer's
//              one and checks the licence file given through InstallerManager.RunCheckLicense; prints the status
// Usage: InstallerHost <plugin.dll> <validate|install|uninstall|pages|license> [package.msi|licence file] [NAME=VALUE ...] [-g NAME=VALUE ...] [-t TypeName]
//   NAME=VALUE  a package parameter handed to the task; -g NAME=VALUE  a global installer value (GlobalData).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;
using VideoOS.Installer.Manager;

namespace InstallerHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: InstallerHost <plugin.dll> <validate|install|uninstall|pages|license> [package.msi|licence file] [NAME=VALUE ...] [-g NAME=VALUE ...] [-t TypeName]");
                return 2;
            }
            string step = args[1].ToLowerInvariant();
            string package = null;
            string typeName = null;
            var parameters = new List<IPackageParameter>();
            for (int i = 2; i < args.Length; i++)
            {
                if ((args[i] == "-g" || args[i] == "-t") && i + 1 < args.Length)
                {
                    string value = args[++i];
                    if (args[i - 1] == "-t")
                    {
                        typeName = value;
                    }
                    else
                    {
                        int eq = value.IndexOf('=');
                        GlobalData.SetValue(value.Substring(0, eq), value.Substring(eq + 1), "InstallerHost command line");
                    }
                }
                else if (args[i].Contains("="))
                {
                    int eq = args[i].IndexOf('=');
                    parameters.Add(new PackageParameter(args[i].Substring(0, eq), args[i].Substring(eq + 1)));
                }
                else
                {
                    package = args[i];
                }
            }

            // The plug-in's own references (e.g. the reader of its typed resources) are looked up beside it, as the installer loads them.
            string pluginFolder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(pluginFolder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Assembly plugin = Assembly.LoadFrom(Path.GetFullPath(args[0]));
            if (step == "pages")
            {
                return PageHost.Run(plugin, typeName);
            }
            if (step == "license")
            {
                return CheckLicense(plugin, package);
            }
            var adapters = plugin.GetTypes().Where(t => !t.IsAbstract && typeof(IInstallationAdapter).IsAssignableFrom(t)).ToList();
            bool uninstall = step == "uninstall";
            Type type = typeName != null
                ? adapters.Single(t => t.Name == typeName || t.FullName == typeName)
                : adapters.OrderBy(t => typeof(MSIUninstallerTask).IsAssignableFrom(t) == uninstall ? 0 : 1).First();
            var adapter = (IInstallationAdapter)Activator.CreateInstance(type);
            adapter.DisplayName = type.Name;
            Console.WriteLine("Task {0} from {1}; log: {2}", type.FullName, plugin.GetName().Name, LogManager.GetLogFilename());

            adapter.Initialize(parameters);
            if (!uninstall)
            {
                bool met = adapter.CheckPrequisite(package, parameters);
                Console.WriteLine("CheckPrequisite: {0}", met);
                if (step == "validate")
                {
                    return 0;
                }
                adapter.Install(package, parameters);
                Console.WriteLine("Install: {0} parameter(s) handed over", parameters.Count);
            }
            else
            {
                adapter.Uninstall(package, parameters);
                Console.WriteLine("Uninstall: done");
            }

            if (adapter is MSIInstallerTask task && (!uninstall || task is MSIUninstallerTask))
            {
                bool finalizeMode = GlobalData.GetValueAsBoolean("FINALIZE-MODE");
                bool hardwareMode = GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE");
                Console.WriteLine("RunInFinalizeMode={0} RunInHardwareManufacturerMode={1}", task.RunInFinalizeMode, task.RunInHardwareManufacturerMode);
                // The modes tell which install tasks run; an uninstaller task runs in any mode (116's adds KEEPDATA in hardware mode).
                if (!uninstall && ((finalizeMode && !task.RunInFinalizeMode) || (hardwareMode && !task.RunInHardwareManufacturerMode)))
                {
                    Console.WriteLine("Run: skipped in this mode");
                }
                else
                {
                    var result = task.Run(package);
                    Console.WriteLine("Run: {0}{1}", result, task.LastError == null ? string.Empty : " - " + task.LastError.Message);
                }
            }
            if (!uninstall)
            {
                adapter.Finalize(parameters);
            }
            Console.WriteLine("Done.");
            return 0;
        }

        /// <summary>The installer's licence step with the plug-in's licence provider (none in the plug-in: none configured).</summary>
        private static int CheckLicense(Assembly plugin, string license)
        {
            Type type = plugin.GetTypes().FirstOrDefault(t => !t.IsAbstract && typeof(LicenseProviderBase).IsAssignableFrom(t));
            InstallerManager.Instance.LicenseProvider = type == null ? null : (LicenseProviderBase)Activator.CreateInstance(type);
            string licenseType = InstallerManager.Instance.InstallerConfig.LicenseProvider.Type.ToString();
            Console.WriteLine("Licence provider {0}; {1}: {2}", type?.FullName ?? "(none)", licenseType, license);
            try
            {
                InstallerManager.Instance.RunCheckLicense(license, licenseType, null);
                GlobalData.TryGetValue("LICENSE-DISPLAYNAME", out string displayName);
                Console.WriteLine("Licence status: Success ({0})", displayName);
                return 0;
            }
            catch (LicenseCheckException ex)
            {
                Console.WriteLine("Licence status: {0}", ex.LicenseMessage);
                return 1;
            }
        }
    }
}
