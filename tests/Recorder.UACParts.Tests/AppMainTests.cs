/*
 * Runs AppMain.Main with the tray's verbs inside MonoMessageBoxes.ShownBy, collecting the text of
 * each message box and the exit code. With no recording service present, start and stop must
 * report a service-control failure with the error appended. Settings must refuse a missing or
 * invalid instance count before reading any configuration. With a valid count and a minimal config
 * file, settings try to start each instance again and report each one that fails.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TestHelpers;
using VideoOS.Common.Integration;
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
            // The value starts at -1, so a Main that never assigned a result cannot be mistaken
            // for exit code 1.
            int exitCode = -1;
            shown = MonoMessageBoxes.ShownBy(() => exitCode = AppMain.Main(args));
            return exitCode;
        }

        [Theory]
        [InlineData("start", "The Recording Server service could not be properly started: ")]
        [InlineData("stop", "There was a problem when trying to stop the Recording Server service: ")]
        public void A_verb_for_a_further_instance_reaches_the_service_control_and_reports_its_failure(string verb, string failure)
        {
            // The second argument, "1", is the instance count. Exit code 1 marks the failure.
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
            // A null count means the argument is left out entirely rather than passed as null.
            Assert.Equal(1, Run(out List<string> shown, count == null ? new[] { "settings" } : new[] { "settings", count }));

            // The whole list must equal the one validation message, so nothing else, such as a
            // service failure, was reported.
            Assert.Equal(new[] { message }, shown);
        }

        [Fact]
        public void Settings_start_the_instances_again_and_report_when_one_does_not_start()
        {
            // The config file lives at the path the OEM resources give. Its previous content is
            // restored in finally, or the file is deleted if it did not exist.
            string file = OemResources.Instance.Recorder.ConfigFilePath;
            string kept = File.Exists(file) ? File.ReadAllText(file) : null;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The minimal recorderconfig has a server address and web API port, plus empty
            // recorder, web server, web API, failover and driver-service sections.
            File.WriteAllText(file, "<recorderconfig><server><address>127.0.0.1</address><webapiport>9000</webapiport></server><recorder><serverEncryption/></recorder>"
                + "<webserver><encryption/></webserver><webapi/><failoverserver/><driverservices><alert/><smtp/></driverservices></recorderconfig>");
            try
            {
                int exitCode = -1;
                // Any modal window that is not a message box, such as a settings dialog, is
                // accepted through its AcceptButton.
                List<string> shown = MonoMessageBoxes.ShownBy(() => exitCode = AppMain.Main(new[] { "settings", "2" }), dialog => dialog.AcceptButton.PerformClick());

                Assert.Equal(1, exitCode);
                // With a count of 2, one start failure is expected per instance, and the summary
                // message comes last.
                Assert.Equal(2, shown.Count(text => text.StartsWith("The Recording Server service could not be properly started: ")));
                Assert.Equal("The Recording Server service was not able to start after changing settings. Check log-files for more information.", shown.Last());
            }
            finally
            {
                if (kept == null) File.Delete(file); else File.WriteAllText(file, kept);
            }
        }
    }
}
