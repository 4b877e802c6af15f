/*
 * Launches and stops the tray controller programs for the recorder and failover services. Starting
 * joins the INSTALLLOCATION parameter with the given executable name and launches that file
 * through the shell. Stopping does not end a process directly: it sets a machine-wide named event,
 * "Global\\" plus the given name, first by opening an existing event and then by creating or
 * opening one. Stop failures are caught and logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Threading;
using VideoOS.Installer.Common;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    static class RecorderConfigTrayController
    {
        public static void StartTrayController(Dictionary<string, string> parameters, string trayControllerFileName)
        {
            // The indexer throws KeyNotFoundException when INSTALLLOCATION is absent, so the check
            // below only covers a key that is present with a null or empty value.
            string filePath = parameters["INSTALLLOCATION"];

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("INSTALLLOCATION parameter is not set");
            }
            
            // Construct the path to the tray controller executable
            string trayControllerFile = Path.Combine(filePath, trayControllerFileName);
            
            LogManager.Write(
                string.Format(
                    CultureInfo.InvariantCulture, "Starting TrayController at {0}", trayControllerFile
                )
            );
            
            if (File.Exists(trayControllerFile))
            {
                LogManager.Write("Starting TrayController at " + trayControllerFile);
                // The returned Process is not kept or waited on, so the install goes on while the
                // tray controller starts.
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = trayControllerFile;
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
            }
            else
            {
                // A missing executable is reported as ArgumentException; the install task's DoRun
                // catches it and rethrows it as InstallationAdapterException.
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture, "Starting TrayController failed because it cannot be found at {0}", trayControllerFile
                    )
                );
            }
        }

        public static void StopTrayController(string trayControllerFileName)
        {
            LogManager.Write(FormattableString.Invariant($"Stopping TrayController {trayControllerFileName}"));
#pragma warning disable CA1416 // Windows platform only.
            try
            {
                EventWaitHandle eventWaitHandle = null;
                try
                {
                    // Modify and Synchronize rights are enough to call Set. When no event by this
                    // name exists, TryOpenExisting returns false and leaves the handle null, so
                    // control moves on to the second attempt.
                    EventWaitHandle.TryOpenExisting("Global\\" + trayControllerFileName, EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize, out eventWaitHandle);
                    if (eventWaitHandle != null)
                    {
                        eventWaitHandle.Set();
                        LogManager.Write("StopRecorderServiceTrayController: Stop RecorderServiceTrayController, Done!");
                        return;
                    }
                }
                finally
                {
                    // This disposes only this process's handle, and it also runs on the early
                    // return after Set.
                    eventWaitHandle?.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogManager.Write(FormattableString.Invariant($"StopRecorderServiceTrayController: Stop RecorderServiceTrayController failed to get handler: {ex}"));
            }

            try
            {
                // Either creates the named event or opens it. If createdNew is false, another
                // handle already holds the event, so setting it sends the stop signal. If
                // createdNew is true, nothing else holds it, and it is disposed here without being
                // set.
                using (EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, "Global\\" + trayControllerFileName, out bool createdNew))
                {
                    if (!createdNew)
                    {
                        eventWaitHandle.Set();
                        LogManager.Write("StopRecorderServiceTrayController: Stop RecorderServiceTrayController, Done!");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Write(FormattableString.Invariant($"StopRecorderServiceTrayController: Stop RecorderServiceTrayController failed: {ex}"));
            }
#pragma warning restore CA1416 // Windows platform only.
        }
    }
}
