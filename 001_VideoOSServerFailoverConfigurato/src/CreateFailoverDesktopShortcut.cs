/*
 * Writes an Internet-shortcut file on the all-users desktop that points at the web console address
 * of the given host, and makes sure an icon file exists for it. ExecuteAsync awaits the
 * synchronous work, which runs on a thread-pool task.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using VideoOS.Common.Integration;

namespace VideoOS.Server.Failover.Configurator
{
    internal class CreateFailoverDesktopShortcut : IConfigurationStep
    {
        private readonly bool _useHttps;
        private readonly string _hostMachineFqdn;
        private readonly string _iconPath;

        public CreateFailoverDesktopShortcut(bool useHttps, string hostMachineFqdn, string iconPath)
        {
            _useHttps = useHttps;
            _hostMachineFqdn = hostMachineFqdn;                
            _iconPath = iconPath;
        }

        public async Task ExecuteAsync()
        {
            await Task.Factory.StartNew(CreateDesktopShortcut);
        }

        private void CreateDesktopShortcut()
        {
            // The file name comes from ProductLocationHelper.WebConsoleIconName. StreamWriter
            // opened on a path truncates, so an existing shortcut is overwritten.
            var desktopPath =
                   Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory)
                   + @"\" + ProductLocationHelper.WebConsoleIconName;

            using (var writer = new StreamWriter(desktopPath))
            {
                // The address is built from the host name and the HTTPS flag by
                // WebConsoleHelper.GetWebConsoleAddress.
                var targetUrl = WebConsoleHelper.GetWebConsoleAddress(_hostMachineFqdn, _useHttps);

                var urlAssignment =
                    string.Format(CultureInfo.InvariantCulture, "URL={0}", targetUrl);
                writer.WriteLine("[InternetShortcut]");
                writer.WriteLine(urlAssignment);
                writer.WriteLine("IconIndex=0");

                //Get icon from resources and save it as an .ICO file
                if (!File.Exists(_iconPath))
                {
                    // An icon already at _iconPath is reused as it is. The embedded resource icon
                    // is saved there only when no file exists.
                    using (var stream = new FileStream(_iconPath, FileMode.Create))
                    {
                        OemResources.Instance.ManagementFailoverServer.FailoverManagementServerDesktopIcon.Save(stream);
                    }
                }

                // IconFile is written last, after the icon file is known to exist, and uses the
                // same path that was checked above.
                writer.WriteLine("IconFile=" + _iconPath);
            }
        }
    }
}
