// The site's recorder status control (its .ascx and code-behind are missing from the part), written from its caller
// RecordingServerReport: the page hands it the texts and each polled RecorderStatus; it shows one status image and text.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web.Controls
{
    public partial class ServerStatus : UserControl
    {
        private readonly Image _image = new Image();
        private readonly Label _label = new Label();

        public string StatusDetailsAttachPending { get; set; }
        public string StatusDetailsConnectedToManagementServer { get; set; }
        public string StatusDetailsDisconnectedFromManagementServer { get; set; }
        public string StatusDetailsReconnectingToManagementServer { get; set; }
        public string StatusDetailsServerUnavailable { get; set; }
        public string StatusOverallError { get; set; }
        public string StatusOverallOk { get; set; }
        public string StatusOverallUnknown { get; set; }

        /// <summary>The image shown: ServerOK, ServerError or ServerUnknown.</summary>
        public string StatusImage { get; private set; }

        public string StatusText => _label.Text;

        protected override void CreateChildControls()
        {
            Controls.Add(_image);
            Controls.Add(_label);
        }

        /// <summary>
        /// An unavailable server wins over an unknown state, which wins over the connection and attach states.
        /// </summary>
        public void Refresh(RecorderStatus status)
        {
            if (status == null)
                throw new ArgumentNullException(nameof(status));

            if (status.ServerUnavailable)
                SetStatus("ServerError", StatusOverallError, StatusDetailsServerUnavailable);
            else if (status.Unknown || status.ConnectionState == RecorderConnectionState.Unknown)
                SetStatus("ServerUnknown", StatusOverallUnknown, string.Empty);
            else if (status.ConnectionState == RecorderConnectionState.Disconnected)
                SetStatus("ServerError", StatusOverallError, StatusDetailsDisconnectedFromManagementServer);
            else if (status.ConnectionState == RecorderConnectionState.Reconnecting)
                SetStatus("ServerError", StatusOverallError, StatusDetailsReconnectingToManagementServer);
            else if (status.AttachState == RecorderAttachState.AttachedPending)
                SetStatus("ServerError", StatusOverallError, StatusDetailsAttachPending);
            else
                SetStatus("ServerOK", StatusOverallOk, StatusDetailsConnectedToManagementServer);
        }

        private void SetStatus(string image, string tooltip, string text)
        {
            StatusImage = image;
            _image.ImageUrl = "~/Images/" + image + ".png";
            _image.ToolTip = tooltip;
            _label.Text = text;
        }
    }
}
