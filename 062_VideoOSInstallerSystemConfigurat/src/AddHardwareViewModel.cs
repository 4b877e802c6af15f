/*
 * Runs the add-hardware step as a DoWork handler. The server port is read once at construction;
 * each run builds an AddHardwarePlugin and a ConfigurationApiServiceManager on that port. The
 * plugin's progress events are relayed to the page's progress and header while DoAddHardware runs,
 * and its result replaces AddedHardwareList.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Adds the hardware chosen on the selection page to the recording server and reports the
    /// progress; AddedHardwareList holds what the server took.
    /// </summary>
    public class AddHardwareViewModel : ProgressViewModel
    {
        private int _port = 80;

        public AddHardwareViewModel()
        {
            // A missing key keeps 80; a value that does not parse is reset to 80.
            if (GlobalData.TryGetValue(ServerParameters.ServerPort.ToString(), out string serverPortInput) && !int.TryParse(serverPortInput, out _port))
            {
                _port = 80;
            }
        }

        public List<HardwareConfiguration> AddedHardwareList { get; private set; } = new List<HardwareConfiguration>();

        public void InitStartAddingHardware(object sender, DoWorkEventArgs e)
        {
            string selectedHardware;
            // With no SelectedHardware entry the step ends here, and AddedHardwareList keeps its
            // current value, which is empty on a first run.
            if (!GlobalData.TryGetValue(ServerParameters.SelectedHardware.ToString(), out selectedHardware))
            {
                LogManager.Write("No hardware selected to add.", System.Diagnostics.TraceEventType.Information);
                return;
            }

            AddHardwarePlugin plugin = new AddHardwarePlugin(_port);
            // Subscribed before the call so the reports made during DoAddHardware reach
            // SetProgress and Header.
            plugin.ProgressChanged += HardwarePlugin_ProgressChanged;
            // The using block disposes the configuration API connection once DoAddHardware returns
            // or throws.
            using (ConfigurationApiServiceManager cfgApi = new ConfigurationApiServiceManager(_port))
            {
                AddedHardwareList = plugin.DoAddHardware(selectedHardware, cfgApi);
            }
            plugin.ProgressChanged -= HardwarePlugin_ProgressChanged;
            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Added hardware: {0}", AddedHardwareList.Count), System.Diagnostics.TraceEventType.Information);
        }

        private void HardwarePlugin_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each report moves the progress and replaces the header text with the plugin's
            // message.
            SetProgress(e.Progress);
            Header = e.Message;
        }
    }
}
