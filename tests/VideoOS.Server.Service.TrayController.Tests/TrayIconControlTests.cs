using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VideoOS.Common.Controls;
using Xunit;

namespace VideoOS.Server.Service.TrayController.Tests
{
    /// <summary>Needs an X display (DISPLAY): the tray icon is a NotifyIcon.</summary>
    public class TrayIconControlTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private static object Field(object owner, string name) => owner.GetType().GetField(name, Private).GetValue(owner);

        [Fact]
        public void Show_status_messages_opens_one_empty_window_while_the_server_service_cannot_be_reached()
        {
            // Main creates the quit event before it starts the tray; AppMain's exit watcher waits on it.
            typeof(AppMain).GetMethod("GetOrCreateEventWaitHandler", Private).Invoke(null, new object[] { "tray-test-" + Guid.NewGuid(), true });
            // No appSettings here: the observer polls tcp://127.0.0.1:0, where no service answers.
            var app = new AppMain();
            try
            {
                var statusMessages = (MenuItem)Field(Field(app, "_trayIconControl"), "_messageMenuItem");

                statusMessages.PerformClick();
                statusMessages.PerformClick();

                string title = new ResourceManager("VideoOS.Server.Service.TrayController.Properties.Resources", typeof(AppMain).Assembly)
                    .GetString("StatusMessagesFormTitle");
                StatusMessagesForm form = Application.OpenForms.OfType<StatusMessagesForm>().Single();
                Assert.Equal(title, form.Text);
                Assert.Empty(form.Controls.OfType<ListView>().Single().Items);
            }
            finally
            {
                app.Dispose();
            }
        }
    }
}
