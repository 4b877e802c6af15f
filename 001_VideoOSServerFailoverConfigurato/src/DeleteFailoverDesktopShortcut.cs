/*
 * Removes the web console shortcut from the all-users desktop, at the same location that
 * CreateFailoverDesktopShortcut writes. File.Delete does not fail when the file is already absent,
 * so repeating the step is harmless.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using VideoOS.Common.Integration;

namespace VideoOS.Server.Failover.Configurator
{
    internal class DeleteFailoverDesktopShortcut : IConfigurationStep
    {
        public async Task ExecuteAsync()
        {
            await Task.Factory.StartNew(DeleteDesktopShortcut);
        }

        private void DeleteDesktopShortcut()
        {
            var desktopPath =
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), ProductLocationHelper.WebConsoleIconName);
            File.Delete(desktopPath);
        }
    }
}
