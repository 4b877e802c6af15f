/*
 * Starts the mobile service and its main thread on the settings file next to the tests and checks
 * the values they read. It also checks that supplied basic credentials take precedence over the
 * configured login account.
 */
using System;
using VideoOS.Mobile.Configuration;
using VideoOS.Mobile.Server.MainThread;
using VideoOS.Mobile.Users;
using Xunit;

namespace VideoOS.Mobile.Server.Tests
{
    public class ServerTests
    {
        /// <summary>
        /// Gives LoginData a fixed user and password.
        /// </summary>
        private class Credentials : ICredentials
        {
            public string User => "basic";
            public string Password => "pw";
        }

        [Fact]
        public void Service_StartsTheMainThreadOnTheSettingsFile_AndStops()
        {
            var service = new MobileService();
            service.StartService();
            Assert.True(service.Running);
            // Running is already false once StopService returns.
            service.StopService(true);
            Assert.False(service.Running);
        }

        [Fact]
        public void MainThread_ReadsLoginSettings()
        {
            var thread = new ServerMainThread();
            thread.Start();
            Assert.Equal(8081, thread.LoginConfiguration.HttpMetaChannelPort);
            Assert.Equal(TimeSpan.FromSeconds(30), thread.LoginConfiguration.ManagementServerConnectionTimeout);
            // The configured server address is read back as a Uri with a trailing slash.
            Assert.Equal(new Uri("http://127.0.0.1/"), thread.LoginData.ServerUri);
            Assert.True(thread.LoginData.AdUser);
        }

        [Fact]
        public void BasicCredentials_OverrideTheConfiguredAccount()
        {
            var data = new LoginData(InternalConfig.LoadDefault(), new Credentials());
            Assert.Equal("basic", data.Username);
            // Supplied credentials turn off the configured AD login, while other fields, such as
            // the instance id, still come from the loaded config.
            Assert.False(data.AdUser);
            Assert.Equal(new Guid("2b6d7a0e-5c1f-4e8b-9a53-7d1e0c4f8a21"), data.XpmoInstance);
        }
    }
}
