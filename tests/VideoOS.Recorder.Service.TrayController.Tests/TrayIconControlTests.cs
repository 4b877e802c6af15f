using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using TestHelpers;
using Xunit;

namespace VideoOS.Recorder.Service.TrayController.Tests
{
    /// <summary>Needs an X display (DISPLAY): the tray icon is a NotifyIcon.</summary>
    public class TrayIconControlTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private static object Field(object owner, string name) => owner.GetType().GetField(name, Private).GetValue(owner);

        [Fact]
        public void Change_settings_is_refused_while_the_recording_service_cannot_be_reached()
        {
            // Main creates the quit event before it starts the tray; AppMain's exit watcher waits on it.
            typeof(AppMain).GetMethod("GetOrCreateEventWaitHandler", Private).Invoke(null, new object[] { "tray-test-" + Guid.NewGuid(), true });
            // As on the tray's main thread, which has no context before its first control (the test runner's would
            // run the observer's events at once, on its own threads).
            SynchronizationContext runnerContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            // No appSettings here: the observer polls tcp://127.0.0.1:0, where no service answers.
            var app = new AppMain();
            try
            {
                object tray = Field(app, "_trayIconControl");
                var settings = (MenuItem)Field(tray, "_settingsMenuItem");

                List<string> shown = MonoMessageBoxes.ShownBy(settings.PerformClick);

                string refusal = new ResourceManager("VideoOS.Recorder.Service.TrayController.Text", typeof(AppMain).Assembly)
                    .GetString("MsgBoxSettingsChangeNotPossibleUntilStopped");
                Assert.Equal(new[] { refusal }, shown);
                Assert.Null(Field(tray, "_uacProcess"));
            }
            finally
            {
                app.Dispose();
                SynchronizationContext.SetSynchronizationContext(runnerContext);
            }
        }
    }
}
