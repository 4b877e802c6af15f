/*
 * Registers a Windows service that runs as LocalSystem and starts automatically. After the service
 * installer finishes, the code writes access settings, and a server identity when one is present,
 * under the shared configuration folder, but only if a URL is set. Commit then starts a tray
 * client and an elevated configuration tool from the installed assembly's folder, and it waits for
 * the tool to exit. A small handle wrapper lets a raw window handle serve as an IWin32Window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Windows.Forms;
using SELRANO.ExportManager.Shared;
using SELRANO.ExportManager.Shared.Configuration;

namespace AutoExportService
{
    /// <summary>
    /// RunInstaller(true) lets installutil and setup custom actions find and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ExportServerService processingServer;
        private System.ServiceProcess.ServiceProcessInstaller SmartExportManagerServiceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller SmartExportManagerServiceInstaller;

        /// <summary>
        /// While MSUrl is empty, the after-install handler writes no configuration at all.
        /// </summary>
        private string MSUrl = string.Empty;
        private string User = string.Empty;
        private string Pass = string.Empty;

        private System.ComponentModel.IContainer components = null;


        public ProjectInstaller()
        {
            InitializeComponent();
        }
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
        }

        /// <summary>
        /// Runs after the service installer's own install step. It creates the configuration folder
        /// first, before either writer uses it.
        /// </summary>
        private void AutoExportServiceInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            if (!MSUrl.Equals(string.Empty))
            {
                if (!System.IO.Directory.Exists(ExportManagerConfiguration.confPath))
                {
                    System.IO.Directory.CreateDirectory(ExportManagerConfiguration.confPath);
                }

                // confPath is joined to the file names with no separator in between, so it must
                // carry its own trailing separator.
                var confAccessFile = ExportManagerConfiguration.confPath + ExportManagerConfiguration.confAccessFile;
                LocalConfigReaderWriter.WriteLocalAccessConfiguration(confAccessFile, MSUrl, User, Pass);

                if (processingServer != null)
                {
                    var confServerId = ExportManagerConfiguration.confPath + ExportManagerConfiguration.confServerIdFile;
                    LocalConfigReaderWriter.WriteLocalServerConfiguration(confServerId, processingServer);
                }
            }
        }

        /// <summary>
        /// base.Commit runs first, so the child installers commit before any program is started.
        /// Each launch has its own try block, so a failure in one launch stays local and cannot
        /// fail the commit.
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            try
            {
                // run client
                string path = StripDir(Context.Parameters["AssemblyPath"]) + "\\ER.SmartExportManager.SystemTray.exe";
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception)
            {
            }

            try
            {
                // run server Configuration with RunAs permissions
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo();
                // The "runas" verb, used with the default shell execute, asks Windows for
                // elevation. Declining the prompt raises a Win32Exception, which is caught below.
                // WaitForExit keeps the installer waiting until the tool is closed.
                procStartInfo.FileName = StripDir(Context.Parameters["AssemblyPath"]) + "\\Smart Export Manager Service Configuration.exe";
                procStartInfo.Verb = "runas";
                proc.StartInfo = procStartInfo;
                proc.Start();
                proc.WaitForExit();
            }
            catch (ArgumentException)
            {
            }
            catch (Win32Exception)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the folder part of a path: "C:\Apps\Svc.exe" gives "C:\Apps". Null or empty
        /// input gives null, and Commit's concatenation then turns that into a path that starts
        /// with a backslash. A path with no backslash makes Substring throw.
        /// </summary>
        private string StripDir(string fullPath)
        {
            string stripStr = null;
            if (fullPath != null && fullPath != string.Empty)
            {
                stripStr = fullPath.Substring(0, fullPath.LastIndexOf("\\"));

            }
            return stripStr;
        }

        private void AutoExportServiceProcessInstaller_AfterInstall(object sender, InstallEventArgs e)
        {

        }

        /// <summary>
        /// A missing key makes Parameters return null, so ToString throws and the catch returns an
        /// empty string. A null Context is handled the same way.
        /// </summary>
        public string GetContextParameter(string key)
        {
            string sValue = "";
            try
            {
                sValue = this.Context.Parameters[key].ToString();
            }
            catch
            {
                sValue = "";
            }
            return sValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SmartExportManagerServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.SmartExportManagerServiceInstaller = new System.ServiceProcess.ServiceInstaller();

            this.SmartExportManagerServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.SmartExportManagerServiceProcessInstaller.Password = null;
            this.SmartExportManagerServiceProcessInstaller.Username = null;

            this.SmartExportManagerServiceProcessInstaller.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.AutoExportServiceProcessInstaller_AfterInstall);
            this.SmartExportManagerServiceInstaller.Description = "Service to manage Exports";
            this.SmartExportManagerServiceInstaller.DisplayName = "Smart Export Manager Service";
            this.SmartExportManagerServiceInstaller.ServiceName = "SmartExportManagerService";
            this.SmartExportManagerServiceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.SmartExportManagerServiceInstaller.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.AutoExportServiceInstaller_AfterInstall);

            // Add both our installers to our project installer
            this.Installers.AddRange(new System.Configuration.Install.Installer[] { this.SmartExportManagerServiceProcessInstaller, this.SmartExportManagerServiceInstaller });
            

        }
    }

    /// <summary>
    /// Exposes a raw window handle as an IWin32Window, for APIs that take an owner window.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
