/*
 * Keeps the app to one running instance. Startup claims a named mutex. If another process already
 * owns it, that process's window is brought forward and this instance shuts down.
 */
using SELRANO.WPF.ExportDataManager;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;

namespace ExportDataManager {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {

        private static Mutex mutex = null;

        protected override void OnStartup(StartupEventArgs e) {
            mutex = new Mutex(true, "Smart Export Data Manager", out bool createdNew);
            if (!createdNew) {
                BringRunningAppToFront();
                Application.Current.Shutdown();
                // Returning here skips base.OnStartup, so this instance never raises its Startup
                // event.
                return;
            }

            base.OnStartup(e);
        }

        private void BringRunningAppToFront() {
            var currentProcess = Process.GetCurrentProcess();
            var processes = Process.GetProcessesByName(currentProcess.ProcessName);

            // Matches by process name, so only the first other process found is handled. It is
            // left alone if it has no main window handle.
            foreach (var process in processes) {
                if (process.Id != currentProcess.Id) {
                    var hWnd = process.MainWindowHandle;
                    if (hWnd != IntPtr.Zero) {
                        NativeMethods.SetForegroundWindow(hWnd);
                        NativeMethods.ShowWindow(hWnd, 9); // SW_RESTORE
                    }
                    break;
                }
            }
        }

    }
}
