/*
 * Prepares and runs an MSI-based failover server installer, then stops the services it leaves
 * behind. Install runs a batch script that builds an OEM transform, then appends Windows Installer
 * properties for branding, the desktop shortcut, support links and the transform to the inherited
 * _parameters list. DoRun hands over to the base MSI task, and PostRun stops three named Windows
 * services if they are running. Both DoRun and PostRun do nothing when GlobalData sets the quiet,
 * hardware-manufacturer or finalize flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using VideoOS.Common.Integration;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;

namespace VideoOS.Installer.SafeKitAdapter
{
    public class SafeKitInstallerTask: MSIInstallerTask, IInstallationAdapter
    {
        /// <summary>
        /// Windows Installer public property names sent as package parameters: ARPHELPLINK and
        /// ARPURLINFOABOUT feed the Add/Remove Programs entry, and TRANSFORMS lists transforms
        /// applied during install.
        /// </summary>
        private const string FailoverOemNameParameter = "OEMNAME";
        private const string FailoverInstallDirectoryParameter = "SAFEINSTALLDIR";
        private const string FailoverHelpLinkParameter = "ARPHELPLINK";
        private const string FailoverAboutLinkParameter = "ARPURLINFOABOUT";        
        private const string FailoverAddToDesktopParameter = "DODESKTOP";
        private const string FailoverTransformsParameter = "TRANSFORMS";
        
        public override bool RunInFinalizeMode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Although this returns true, DoRun and PostRun both return early when the
        /// hardware-manufacturer flag is set, so no MSI work happens in that mode.
        /// </summary>
        public override bool RunInHardwareManufacturerMode
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Returns false whatever file or parameters are given.
        /// </summary>
        public bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters)
        {
            return false;
        }

        public void Finalize(List<IPackageParameter> installParameters)
        {
        }

        public void Initialize(List<IPackageParameter> installParameters)
        {
        }

        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
            try
            {
                // Runs before the parameters are added, and its failures are only logged inside
                // CreateOemTransform, so Install carries on and still adds the TRANSFORMS
                // parameter.
                CreateOemTransform();

                // The caller's list is stored by reference, so the additions below show up in the
                // caller's list. With a null list, each null-conditional Add is skipped and
                // _parameters stays null.
                _parameters = installParameters;
                
                _parameters?.Add(new PackageParameter(FailoverOemNameParameter, OemResources.Instance.App.FailoverManagementServerInstallDirectory));
                
                _parameters?.Add(new PackageParameter(FailoverAddToDesktopParameter, "0")); //Avoid a desktop link            
                // One support portal URL feeds both the help link and the about link.
                _parameters?.Add(new PackageParameter(FailoverHelpLinkParameter, OemResources.Instance.ManagementFailoverServer.SupportPortalUrl));
                _parameters?.Add(new PackageParameter(FailoverAboutLinkParameter, OemResources.Instance.ManagementFailoverServer.SupportPortalUrl));
                _parameters?.Add(new PackageParameter(FailoverTransformsParameter, SafeKitAdapterResources.FailoverTransformName));                                                
            }
            catch (Exception ex)
            {
                // Other failures, such as reading OEM resources, are logged with the full
                // exception text and rethrown with the original as the inner exception.
                LogManager.Write("An error has occurred while running the MS failover installer adapter", ex.ToString(), TraceEventType.Error);
                throw new InstallationAdapterException(ex.Message, ex);
            }
        }
        
        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {            
        }
        
        protected override void DoRun()
        {
            if (!IsInstallationAllowed())
                return;
            
            base.DoRun();
        }

        protected override void PostRun()
        {
            if (!IsInstallationAllowed())
                return;
            
            try
            {
                // A ServiceController caches status, so Refresh reads the current state first.
                // Stop only requests the stop and does not wait. The try wraps the whole loop, so
                // one failing service, such as a missing one raising InvalidOperationException,
                // ends the loop. Those exception types are logged as warnings and not rethrown.
                foreach (ServiceController serviceController in GetSafekitServices())
                {
                    serviceController.Refresh();

                    if (serviceController.Status == ServiceControllerStatus.Stopped ||
                        serviceController.Status == ServiceControllerStatus.StopPending)
                        continue;

                    serviceController.Stop();
                }
            }
            catch (Win32Exception ex)
            {
                LogManager.Write("A Win32 error has occurred while trying to stop native failover services", ex.ToString(), TraceEventType.Warning);
            }
            catch (InvalidOperationException ex)
            {
                LogManager.Write("An invalid operation error has occurred while trying to stop native failover services", ex.ToString(), TraceEventType.Warning);
            }
            catch (ArgumentException ex)
            {
                LogManager.Write("An argument error has occurred while trying to stop native failover services", ex.ToString(), TraceEventType.Warning);
            }
        }

        private static void CreateOemTransform()
        {
            try
            {
                // The name is passed quoted, so the script gets it as one argument after the
                // installer name.
                string tabName = $"{OemResources.Instance.ManagementFailoverServer.FailoverManagementServerNameSimpleWithVersion} {OemResources.Instance.App.AppBit64}";
                string parameters = $"{SafeKitAdapterResources.FailoverInstallerName} \"{tabName}\"";

                ProcessStartInfo startInfo = new ProcessStartInfo("RunGenerateTransform.bat", parameters);
                startInfo.WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
                // UseShellExecute must be false for output redirection. Output is read to the end
                // before WaitForExit, so a full pipe cannot stall the script. The exit code is
                // never checked.
                startInfo.RedirectStandardOutput = true;
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;

                Process process = new Process { StartInfo = startInfo };
                process.Start();                                
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                LogManager.Write("An error occurred while generating failover MSI OEM transform file", ex.Message, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Creating a ServiceController does not check that the service exists. A missing one only
        /// fails when PostRun reads its status.
        /// </summary>
        private static IEnumerable<ServiceController> GetSafekitServices()
        {
            var services = new List<ServiceController>();

            ServiceController safeadmin = new ServiceController("safeadmin");
            ServiceController safewebserver = new ServiceController("safewebserver");
            ServiceController safeagent = new ServiceController("Safeagent");

            services.Add(safeadmin);
            services.Add(safewebserver);
            services.Add(safeagent);

            return services;
        }
        
        /// <summary>
        /// Returns true only when none of the three GlobalData flags is set.
        /// </summary>
        private static bool IsInstallationAllowed()
        {
            if (GlobalData.GetValueAsBoolean("QUIET-MODE") ||
                GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE") ||
                GlobalData.GetValueAsBoolean("FINALIZE-MODE"))
            {
                return false;
            }

            return true;
        }
    }
}
