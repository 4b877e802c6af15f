/*
 * Shared entry logic for a Windows service host. MainFunc scans the command-line switches to pick
 * a work mode, creates the service instance and hooks an unhandled-exception logger. It then
 * either runs under the service control manager, shows a caller-supplied form for interactive use,
 * or installs or uninstalls the entry assembly. The log is closed after whichever mode finishes.
 */
using System;
using System.ServiceProcess;
using System.Reflection;

using VideoOS.Mobile.Portable.Log;
using VideoOS.Mobile.Utilities;
using System.Windows.Forms;

namespace VideoOS.Mobile.Server
{
    public class Program
    {
        public interface IDebugLogParams
        {
            /// <summary>
            /// The debug log enabled registry key name.
            /// </summary>
            string EnabledKeyName { get; }

            /// <summary>
            /// The debug log file path.
            /// </summary>
            string FilePath { get; }
        }

        public class DebugLogParams : IDebugLogParams
        {
            public DebugLogParams(string enabledKeyName, string filePath)
            {
                this.EnabledKeyName = enabledKeyName;
                this.FilePath = filePath;
            }
            public string EnabledKeyName { get; private set; }
            public string FilePath { get; private set; }
        }

        /// <summary>
        /// Lets the caller supply the interactive form, which receives the same service instance
        /// that service mode would otherwise run.
        /// </summary>
        public interface IMainFormFactory<T> where T : ServiceBase
        {
            Form CreateMainForm(T service);
        }

        public static void MainFunc<T>(string[] args, IMainFormFactory<T> mainFormFactory) 
            where T : ServiceBase, new()
        {
            ServiceWorkModes workMode = ServiceWorkModes.Service;

            // Switches must start with '-' or '/' and have at least one character after it, and
            // matching ignores case. The first recognised switch wins, because the loop stops once
            // the mode leaves Service. For example, args {"/c", "-i"} give Dialog, not Install,
            // and unrecognised args such as "-q" are skipped.
            if (args != null && args.Length > 0)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].Length > 1)
                        if (args[i][0] == '-' || args[i][0] == '/')
                        {
                            switch (args[i].Substring(1).ToLower())
                            {
                                case "install":
                                case "i":
                                    workMode = ServiceWorkModes.Install;
                                    break;
                                case "uninstall":
                                case "u":
                                    workMode = ServiceWorkModes.Unistall;
                                    break;
                                case "window":
                                case "w":
                                case "console":
                                case "c":
                                case "x":
                                    workMode = ServiceWorkModes.Dialog;
                                    break;
                            }
                        }
                    if (workMode != ServiceWorkModes.Service)
                        break;
                }
            }

            T mainService = new T();
            ServiceBase[] servicesToRun = new ServiceBase[] { mainService };

            // Registered after the service is constructed, so an exception thrown by the T
            // constructor is not logged by this handler.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Unhandeled);

            // The installer receives the entry assembly's file path, so install and uninstall act
            // on the executable that was launched.
            string fullServiceName = Assembly.GetEntryAssembly().Location;

            switch (workMode)
            {
                case ServiceWorkModes.Service:
                    ServiceBase.Run(servicesToRun);
                    break;
                case ServiceWorkModes.Dialog:
                    // Errors from creating or showing the form are logged by message only, and
                    // MainFunc still goes on to close the log.
                    try
                    {
                        var mainForm = mainFormFactory.CreateMainForm(mainService);
                        mainForm.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Program", ex.Message);
                    }
                    break;
                case ServiceWorkModes.Install:
                    SelfInstaller.Install(fullServiceName);
                    break;
                case ServiceWorkModes.Unistall:
                    SelfInstaller.Uninstall(fullServiceName);
                    break;
            }
            // Reached after every mode, including when ServiceBase.Run returns once the service
            // has stopped.
            Log.Close();
        }

        public enum ServiceWorkModes
        {
            Service,
            Dialog,
            Install,
            Unistall
        };

        /// <summary>
        /// Catch all -- inserted just to gather information for future debug
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="events"></param>
        static void Unhandeled(object sender, UnhandledExceptionEventArgs events)
        {
            // The handler only logs. It does not stop the runtime from ending the process after an
            // unhandled exception.
            Log.Error("Unhandled", String.Format("Unhandeled exception {0}", events.ExceptionObject.ToString()));
        }
    }
}
