/*
 * Main window of the control panel. Its buttons either open dialogs directly or run registered
 * commands by internal name. A tray icon keeps the application reachable while the form is hidden.
 * A timer runs the updater command on each tick. Its interval comes from the TimeLapse setting and
 * is reset only at construction and after the settings dialog closes with OK, while SuspendUpdate
 * is checked on every tick. HideOnLoad swallows the first show so the application can start
 * straight into the tray.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QsControlPanel.Core;
using QsControlPanel.Properties;

namespace QsControlPanel.Forms
{
    /// <summary>
    /// The control panel's main window: the suite version, buttons for the system info, the log
    /// viewer, the settings and the updater, and a tray icon. Every TimeLapse minutes it starts
    /// the updater, unless SuspendUpdate is set.
    /// </summary>
    public class FormMain : XtraForm
    {
        private readonly NotifyIcon _trayIcon = new NotifyIcon();
        /// <summary>
        /// A Windows Forms timer, so Tick and the command it runs fire on the UI thread.
        /// </summary>
        private readonly Timer _updateTimer = new Timer();

        public FormMain(string completeVersion)
        {
            Text = "QS Control Panel " + completeVersion;
            Icon = Resources.QsControlPanelFormIcon;
            ClientSize = new Size(300, 200);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            AddButton(buttons, "Informazioni di sistema", Resources.Info, () => new FormInfo(this).ShowDialog(this));
            AddButton(buttons, "Log", Resources.CheckForLog, () => Core.Application.Commands.Run(Constants.SHOWLOGFORM));
            AddButton(buttons, "Impostazioni", null, ShowSettings);
            AddButton(buttons, "QsUpdater", Resources.QsUpdater, () => Core.Application.Commands.Run(Constants.RUNQSUPDATER));
            AddButton(buttons, "Richiedi assistenza", Resources.RichiediAssistenza, () => Core.Application.Commands.Run(Constants.OPENTICKET));
            Controls.Add(buttons);

            _trayIcon.Icon = Resources.TrayIcon;
            _trayIcon.Text = Text;
            _trayIcon.Visible = true;
            _trayIcon.DoubleClick += (s, e) => { Show(); WindowState = FormWindowState.Normal; };
            // SuspendUpdate is read at each tick, so toggling it takes effect without restarting
            // the timer.
            _updateTimer.Tick += (s, e) => { if (!Settings.Default.SuspendUpdate) Core.Application.Commands.Run(Constants.RUNQSUPDATER); };
            StartUpdateTimer();
        }

        /// <summary>With /silent the form starts hidden in the tray.</summary>
        public bool HideOnLoad { get; set; }

        protected override void SetVisibleCore(bool value)
        {
            // While HideOnLoad is set and no handle exists yet, the first request to show is
            // turned into a hide. Creating the handle right after makes every later call, such as
            // Show from the tray double-click, pass through unchanged.
            base.SetVisibleCore(HideOnLoad && !IsHandleCreated ? false : value);
            if (HideOnLoad && !IsHandleCreated)
                CreateHandle();
        }

        private void StartUpdateTimer()
        {
            // Stopping first makes the new interval count from now instead of continuing the old
            // period.
            _updateTimer.Stop();
            // Timer intervals are in milliseconds, while TimeLapse is in minutes.
            _updateTimer.Interval = Utility.ConvertMinuteToMillisecond(Settings.Default.TimeLapse);
            _updateTimer.Start();
        }

        private void ShowSettings()
        {
            // Only OK restarts the timer, so a cancelled dialog leaves the running interval
            // untouched.
            if (new FormSettings().ShowDialog(this) == DialogResult.OK)
                StartUpdateTimer();
        }

        private static void AddButton(Control parent, string text, Image image, Action action)
        {
            var button = new SimpleButton { Text = text, Image = image, ImageAlign = ContentAlignment.MiddleLeft, Width = 260, Height = 28 };
            button.Click += (s, e) => action();
            parent.Controls.Add(button);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The tray icon and timer are not in Controls, so they are disposed here
                // explicitly.
                _trayIcon.Dispose();
                _updateTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
