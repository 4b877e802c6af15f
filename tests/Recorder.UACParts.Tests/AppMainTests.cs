using System.Collections.Generic;
using TestHelpers;
using Xunit;

namespace Recorder.UACParts.Tests
{
    /// <summary>
    /// The verbs the recording server's tray sends to Recorder.UACParts.exe, with no recording service installed
    /// (Mono has no Windows service control). Needs an X display (DISPLAY) for the message boxes.
    /// </summary>
    public class AppMainTests
    {
        private static int Run(out List<string> shown, params string[] args)
        {
            int exitCode = -1;
            shown = MonoMessageBoxes.ShownBy(() => exitCode = AppMain.Main(args));
            return exitCode;
        }

        [Theory]
        [InlineData("start", "The Recording Server service could not be properly started: ")]
        [InlineData("stop", "There was a problem when trying to stop the Recording Server service: ")]
        public void A_verb_for_a_further_instance_reaches_the_service_control_and_reports_its_failure(string verb, string failure)
        {
            Assert.Equal(1, Run(out List<string> shown, verb, "1"));

            string text = Assert.Single(shown);
            Assert.StartsWith(failure, text);
            Assert.True(text.Length > failure.Length, "the error is appended");
        }

        [Theory]
        [InlineData(null, "The instance count is missing")]
        [InlineData("0", "The selected instances count is invalid: The value must be an integer greater than zero")]
        [InlineData("two", "The selected instances count is invalid: The value must be an integer greater than zero")]
        public void Settings_without_a_valid_instance_count_are_refused_before_the_configuration_is_read(string count, string message)
        {
            Assert.Equal(1, Run(out List<string> shown, count == null ? new[] { "settings" } : new[] { "settings", count }));

            Assert.Equal(new[] { message }, shown);
        }
    }
}
