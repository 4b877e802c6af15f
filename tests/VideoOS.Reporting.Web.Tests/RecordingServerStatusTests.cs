/*
 * Checks which image name and text the ServerStatus control shows for each mix of recorder status
 * flags. Every text property gets a distinct value, so each row shows which text was chosen.
 */
using VideoOS.Reporting.Web.Controls;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using Xunit;

namespace VideoOS.Reporting.Web.Tests
{
    public class RecordingServerStatusTests
    {
        private static ServerStatus Control() => new ServerStatus
        {
            StatusDetailsAttachPending = "attach pending",
            StatusDetailsConnectedToManagementServer = "connected",
            StatusDetailsDisconnectedFromManagementServer = "disconnected",
            StatusDetailsReconnectingToManagementServer = "reconnecting",
            StatusDetailsServerUnavailable = "unavailable",
            StatusOverallError = "error",
            StatusOverallOk = "ok",
            StatusOverallUnknown = "unknown"
        };

        /// <summary>
        /// ServerUnavailable wins over Unknown when both are set, and Unknown leaves the text
        /// empty. Any state other than connected and attached gives ServerError with that state's
        /// own text.
        /// </summary>
        [Theory]
        [InlineData(true, true, RecorderConnectionState.Connected, RecorderAttachState.Attached, "ServerError", "unavailable")]
        [InlineData(false, true, RecorderConnectionState.Connected, RecorderAttachState.Attached, "ServerUnknown", "")]
        [InlineData(false, false, RecorderConnectionState.Disconnected, RecorderAttachState.Attached, "ServerError", "disconnected")]
        [InlineData(false, false, RecorderConnectionState.Reconnecting, RecorderAttachState.Attached, "ServerError", "reconnecting")]
        [InlineData(false, false, RecorderConnectionState.Connected, RecorderAttachState.AttachedPending, "ServerError", "attach pending")]
        [InlineData(false, false, RecorderConnectionState.Connected, RecorderAttachState.Attached, "ServerOK", "connected")]
        public void The_recorder_status_timer_shows_one_image_and_text_per_state(bool unavailable, bool unknown, RecorderConnectionState connection, RecorderAttachState attach, string image, string text)
        {
            var control = Control();

            control.Refresh(new RecorderStatus { ServerUnavailable = unavailable, Unknown = unknown, ConnectionState = connection, AttachState = attach });

            Assert.Equal((image, text), (control.StatusImage, control.StatusText));
        }
    }
}
