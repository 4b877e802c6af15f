using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace VideoOS.Common.Controls
{
    /// <summary>
    /// Opens the product help, which the management server serves at
    /// http://server:port/help/culture/, on a topic (help context id) in the default browser.
    /// </summary>
    public class CorporateHelp
    {
        private static readonly Lazy<CorporateHelp> _instance = new Lazy<CorporateHelp>(() => new CorporateHelp());

        public static CorporateHelp Instance => _instance.Value;

        private string _serverName;
        private int _port;
        private string _cultureName = CultureInfo.CurrentUICulture.Name;

        public void Initialize(string serverName, int port)
        {
            _serverName = serverName;
            _port = port;
        }

        public void Initialize(string serverName, int port, string cultureName)
        {
            Initialize(serverName, port);
            _cultureName = cultureName;
        }

        /// <summary>The address of a topic; throws while no server is known.</summary>
        internal Uri GetTopicUri(string topic)
        {
            if (string.IsNullOrWhiteSpace(_serverName))
                throw new InvalidOperationException("Help is not initialized with a management server.");
            var builder = new UriBuilder(Uri.UriSchemeHttp, _serverName, _port > 0 ? _port : 80,
                "help/" + (string.IsNullOrEmpty(_cultureName) ? "en-US" : _cultureName) + "/index.htm");
            builder.Query = "contextid=" + Uri.EscapeDataString(topic ?? string.Empty);
            return builder.Uri;
        }

        /// <summary>Opens the topic in the browser; a failure is shown in a message box.</summary>
        public void ShowHelpTopic(string topic)
        {
            try
            {
                Process.Start(GetTopicUri(topic).AbsoluteUri)?.Dispose();
            }
            catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException)
            {
                MessageBox.Show(ex.Message, "Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
