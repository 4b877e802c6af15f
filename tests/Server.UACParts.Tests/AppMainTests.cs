using System.Collections.Generic;
using TestHelpers;
using Xunit;

namespace Server.UACParts.Tests
{
    /// <summary>
    /// The commands the management server's tray sends to Server.UACParts.exe, with no management server service
    /// (Mono has no Windows service control). Needs an X display (DISPLAY) for the message boxes.
    /// </summary>
    public class AppMainTests
    {
        [Theory]
        [InlineData("START", "The VideoOS Management Server service could not be started: ")]
        [InlineData("STOP", "The VideoOS Management Server service could not be stopped: ")]
        public void Start_and_stop_reach_the_management_server_service_and_report_its_failure(string command, string failure)
        {
            int exitCode = -1;
            List<string> shown = MonoMessageBoxes.ShownBy(() => exitCode = AppMain.Main(new[] { command }));

            Assert.Equal(1, exitCode);
            string text = Assert.Single(shown);
            Assert.StartsWith(failure, text);
            Assert.True(text.Length > failure.Length, "the error is appended");
        }
    }
}
