/*
 * Runs one elevated action, chosen by the first argument, and reports the outcome through message
 * boxes and the exit code. Start and stop go straight to the base class's service methods.
 * Settings checks the instance count, reads RecorderConfig.xml and lets the user edit the host
 * name and port. It then saves them, starts every instance again and, when RegistrationRequired
 * says so, launches the Server Configurator. Any warning or error shown through PresentInfo makes
 * Main return 1.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;

namespace Recorder.UACParts
{
    /// <summary>
    /// The elevated helper that the recording server's tray (035) starts as "Recorder.UACParts.exe start|stop [instance]"
    /// (no instance: the first service, n: the service "&lt;name&gt; n") and "settings &lt;instance count&gt;" (the
    /// management server address and port in RecorderConfig.xml, then the instances started again; a changed address is registered
    /// by the Server Configurator).
    /// </summary>
    public sealed class AppMain : ServerLogic
    {
        /// <summary>
        /// Resolved against this executable's folder, and Path.GetFullPath collapses the "..": from
        /// C:\A\B it gives C:\A\Server Configurator\ServerConfigurator.exe.
        /// </summary>
        private const string ServerConfiguratorRelativePath = @"..\Server Configurator\ServerConfigurator.exe";
        private bool _failed;

        private AppMain() : base(OemResources.Instance)
        {
        }

        [STAThread]
        public static int Main(string[] args)
        {
            var app = new AppMain();
            // With no arguments, or an unknown verb, nothing matches and the program exits 0
            // without doing anything. The verbs ignore case, so "START 2" works like "start 2".
            string verb = args.Length > 0 ? args[0] : string.Empty;
            string argument = args.Length > 1 ? args[1] : null;
            if (string.Equals(verb, "start", StringComparison.OrdinalIgnoreCase))
                app.StartService(argument);
            else if (string.Equals(verb, "stop", StringComparison.OrdinalIgnoreCase))
                app.StopService(argument);
            else if (string.Equals(verb, "settings", StringComparison.OrdinalIgnoreCase))
                app.ChangeSettings(argument);
            return app._failed ? 1 : 0;
        }

        protected override void PresentInfo(bool isWarningOrError, string text)
        {
            // The OR keeps an earlier failure, so a later information message cannot clear it.
            _failed |= isWarningOrError;
            MessageBox.Show(text, TextResources.TrayIconServiceGeneralCaption, MessageBoxButtons.OK, isWarningOrError ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }

        private void ChangeSettings(string instanceCount)
        {
            if (string.IsNullOrEmpty(instanceCount))
            {
                PresentInfo(true, TextResources.NoInstanceCount);
                return;
            }
            // NumberStyles.None accepts plain digits only: "3" passes, "+3", " 3" and "-1" fail to
            // parse, and "0" parses but is below 1.
            if (!int.TryParse(instanceCount, NumberStyles.None, CultureInfo.InvariantCulture, out int count) || count < 1)
            {
                PresentInfo(true, TextResources.InvalidInstancesCount + ": " + TextResources.MsgBoxInvalidInstancesCount);
                return;
            }

            RecorderConfigSettings settings;
            try
            {
                settings = new RecorderConfigSettings(new FileService(), OemResources.Instance.Recorder);
            }
            catch (Exception ex)
            {
                PresentInfo(true, TextResources.MsgBoxReadingRecorderConfigurationFileFailed + Environment.NewLine + ex.Message);
                return;
            }

            string hostName;
            int port;
            // The form starts with the file's current values and is disposed when the block ends,
            // after its text boxes have been read.
            using (var form = new SettingsForm(settings.ServerHostName, settings.ServerPort))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                hostName = form.HostName.Text.Trim();
                if (hostName.Length == 0)
                {
                    PresentInfo(true, TextResources.MsgBoxNoHostName);
                    return;
                }
                // The same digit-only parse, followed by the TCP port range: "8080" passes, while
                // "0" and "70000" are refused.
                if (!int.TryParse(form.Port.Text, NumberStyles.None, CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535)
                {
                    PresentInfo(true, TextResources.MsgBoxPortNotValid);
                    return;
                }
            }

            // Worked out before the new values overwrite the old host name and port.
            bool registrationRequired = RegistrationRequired(settings, hostName, port);
            settings.ServerHostName = hostName;
            settings.ServerPort = port;
            try
            {
                settings.SaveSettings();
            }
            catch (Exception ex)
            {
                PresentInfo(true, string.Format(CultureInfo.CurrentCulture, TextResources.MsgBoxSettingsUnableToSave, ex.Message));
                return;
            }

            // The tray asks for settings only with every instance stopped: start them again, as "start [n]" does.
            for (int instance = 0; instance < count; instance++)
                StartService(instance == 0 ? null : instance.ToString(CultureInfo.InvariantCulture));
            // Checked once, after the loop, so every instance gets its start attempt before the
            // single summary warning.
            if (_failed)
            {
                PresentInfo(true, TextResources.ApplyConfigurationFailed);
                return;
            }

            if (registrationRequired)
            {
                string configurator = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ServerConfiguratorRelativePath));
                if (!File.Exists(configurator))
                {
                    PresentInfo(true, TextResources.ServerConfiguratorApplicationNotFound);
                    return;
                }
                Process.Start(configurator, "/register /managementserveraddress=" + new UriBuilder(Uri.UriSchemeHttp, hostName, port).Uri)?.Dispose();
            }
        }

        /// <summary>The management server's host name and port, as RecorderConfig.xml holds them.</summary>
        private sealed class SettingsForm : Form
        {
            /// <summary>
            /// Public so that ChangeSettings can read them after ShowDialog returns; the form does
            /// no checking of its own.
            /// </summary>
            public readonly TextBox HostName = new TextBox { Left = 100, Top = 12, Width = 220 };
            public readonly TextBox Port = new TextBox { Left = 100, Top = 40, Width = 80 };

            public SettingsForm(string hostName, int port)
            {
                Text = TextResources.TrayIconServiceGeneralCaption;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterScreen;
                ClientSize = new System.Drawing.Size(340, 108);
                HostName.Text = hostName;
                Port.Text = port.ToString(CultureInfo.InvariantCulture);
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 164, Top = 72 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 245, Top = 72 };
                Controls.AddRange(new Control[] { new Label { Text = "Host name:", Left = 12, Top = 15, AutoSize = true }, HostName, new Label { Text = "Port:", Left = 12, Top = 43, AutoSize = true }, Port, ok, cancel });
                // Enter presses OK and Escape presses Cancel; their DialogResult values close the
                // modal form and become ShowDialog's result.
                AcceptButton = ok;
                CancelButton = cancel;
            }
        }
    }
}
