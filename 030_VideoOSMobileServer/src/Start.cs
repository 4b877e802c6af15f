/*
 * Starts the mobile server process. Main sets the static service name and then hands control to
 * Program.MainFunc along with a form factory. MobileService reads that name in its constructor, so
 * the name must be set first. ServerMainThread builds the login configuration and login data from
 * the default settings on Start and logs them, while Stop only logs. The form factory gives a
 * small window whose buttons and lifetime drive the service, and the installer registers the
 * service under the same product name.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Windows.Forms;
using VideoOS.Mobile.CommonUtilities;
using VideoOS.Mobile.Configuration;
using VideoOS.Mobile.Portable.Interfaces;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Mobile.Server.MainThread;
using VideoOS.Mobile.Server.Utilities;

namespace VideoOS.Mobile.Server
{
    /// <summary>
    /// The service executable's start: runs MainService over the server's main thread through Program.MainFunc
    /// (service by default, -console for the debug window, -install / -uninstall).
    /// </summary>
    internal static class Start
    {
        private static void Main(string[] args)
        {
            // This must come before MainFunc, because the MobileService constructor copies
            // MainServiceName into ServiceName.
            MobileService.MainServiceName = OemResources.Instance.MobileServerFullProductName;
            Program.MainFunc(args, new MainFormFactory());
        }
    }

    public class MobileService : MainService<ServerMainThread>
    {
        public MobileService()
        {
            ServiceName = MainServiceName;
            // Lets the service control manager notify the service when the system shuts down.
            CanShutdown = true;
        }
    }

    /// <summary>
    /// The server's main thread: reads the settings file and prepares the management server login.
    /// The video and meta channels of the server are not part of this program.
    /// </summary>
    public class ServerMainThread : IControl
    {
        /// <summary>
        /// Being private and nested, it can only be built inside ServerMainThread, where it turns
        /// the loaded InternalConfig into the login configuration.
        /// </summary>
        private class ServerLoginConfiguration : LoginConfiguration
        {
            public ServerLoginConfiguration(InternalConfig config) : base(config) { }
        }

        public LoginConfiguration LoginConfiguration { get; private set; }
        public LoginData LoginData { get; private set; }

        public void Start()
        {
            // Runs on every Start, so stopping and starting again builds both objects anew.
            var config = InternalConfig.LoadDefault();
            LoginConfiguration = new ServerLoginConfiguration(config);
            LoginData = new LoginData(config, null);
            // Logs each meta channel port together with its enabled flag from the settings.
            Log.Info("MainThread", $"Server {LoginConfiguration.ServerIdentificationId}: meta channel ports {LoginConfiguration.HttpMetaChannelPort}"
                + $" (enabled {config.HttpMetaChannel.Address.Enabled}), {LoginConfiguration.HttpSecureMetaChannelPort} (enabled {config.HttpSecureMetaChannel.Address.Enabled})");
            Log.Info("MainThread", $"Management server {LoginData.ServerUri} (secured {LoginData.IsSecured}) as '{LoginData.Username}' (AD {LoginData.AdUser}),"
                + $" connection timeout {LoginConfiguration.ManagementServerConnectionTimeout}");
        }

        public void Stop()
        {
            // Clears nothing, so LoginConfiguration and LoginData keep the values from the last
            // Start.
            Log.Info("MainThread", "Stopped");
        }
    }

    internal class MainFormFactory : Program.IMainFormFactory<MobileService>
    {
        public Form CreateMainForm(MobileService service)
        {
            var form = new Form { Text = MobileService.MainServiceName, Width = 320, Height = 120 };
            var start = new Button { Text = "Start", Left = 20, Top = 20 };
            var stop = new Button { Text = "Stop", Left = 120, Top = 20 };
            // The buttons call the service's own start and stop methods, the same ones the
            // window's lifetime uses.
            start.Click += (s, e) => service.StartService();
            stop.Click += (s, e) => service.StopService(true);
            form.Controls.Add(start);
            form.Controls.Add(stop);
            // The service starts as soon as the window appears and stops when it closes, so the
            // window's lifetime bounds the run.
            form.Shown += (s, e) => service.StartService();
            form.FormClosing += (s, e) => service.StopService(true);
            return form;
        }
    }

    [RunInstaller(true)]
    public class MobileServiceInstaller : Installer
    {
        public MobileServiceInstaller()
        {
            // The service runs under the LocalSystem account.
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            // This uses the same product name that Main assigns to MainServiceName, so the
            // installed name matches the ServiceName the service reports.
            Installers.Add(new ServiceInstaller { ServiceName = OemResources.Instance.MobileServerFullProductName, StartType = ServiceStartMode.Automatic });
        }
    }
}
