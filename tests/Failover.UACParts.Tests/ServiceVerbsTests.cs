using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using TestHelpers;
using Xunit;

namespace Failover.UACParts.Tests
{
    /// <summary>
    /// The start and stop verbs past Main's single-instance check (WMI, which Mono lacks), with the
    /// failover service absent. Needs an X display (DISPLAY) for the message boxes.
    /// </summary>
    public class ServiceVerbsTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        [Theory]
        [InlineData("StartService", "TrayIconServiceStatusNotStarted")]
        [InlineData("StopService", "TrayIconServiceStatusNotStopped")]
        public void A_verb_on_a_service_that_cannot_be_controlled_shows_its_failure_with_the_error(string verb, string messageName)
        {
            Type appMain = typeof(FailoverConfigSettings).Assembly.GetType("VideoOS.Recorder.Failover.Service.TrayController.UACParts.AppMain");
            string template = new ResourceManager("Failover.UACParts.TextResources", appMain.Assembly).GetString(messageName);

            List<string> shown = MonoMessageBoxes.ShownBy(() => appMain.GetMethod(verb, Private).Invoke(null, null));

            string text = Assert.Single(shown);
            string before = template.Substring(0, template.IndexOf("{0}", StringComparison.Ordinal));
            Assert.StartsWith(before, text);
            Assert.True(text.Length > before.Length, "the error is appended");
        }
    }
}
