using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace TorteLor.Utils
{
    /// <summary>
    /// Finestra che mostra il file di log. Con un indirizzo email compare il bottone "Invia via Mail",
    /// che prepara una nuova mail (mailto) al destinatario con oggetto e corpo indicati.
    /// </summary>
    public class LogForm : Form
    {
        private readonly string _logFileName;
        private readonly string _mailAddress;
        private readonly string _mailName;
        private readonly string _subject;
        private readonly string _body;

        internal TextBox LogText { get; }
        internal Button MailButton { get; }

        public LogForm(string logFileName, string title, string mailAddress, string mailName, string subject, string body)
        {
            _logFileName = logFileName;
            _mailAddress = mailAddress;
            _mailName = mailName;
            _subject = subject;
            _body = body;

            Text = title;
            Width = 700;
            Height = 450;
            StartPosition = FormStartPosition.CenterParent;

            LogText = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
            // Shared read: the logger may still be appending to the file.
            if (File.Exists(logFileName))
            {
                using (StreamReader reader = new StreamReader(new FileStream(logFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    LogText.Text = reader.ReadToEnd();
                }
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button closeButton = new Button { Text = "Chiudi", DialogResult = DialogResult.Cancel };
            closeButton.Click += (s, e) => Close();
            MailButton = new Button { Text = "Invia via Mail", AutoSize = true, Visible = !string.IsNullOrEmpty(mailAddress) };
            MailButton.Click += (s, e) => Process.Start(GetMailTo());
            buttons.Controls.Add(closeButton);
            buttons.Controls.Add(MailButton);
            CancelButton = closeButton;

            Controls.Add(LogText);
            Controls.Add(buttons);
        }

        /// <summary>
        /// mailto: al destinatario ("Nome &lt;indirizzo&gt;" se c'e' il nome), con oggetto e corpo; il
        /// corpo indica il file di log da allegare.
        /// </summary>
        internal string GetMailTo()
        {
            string to = string.IsNullOrEmpty(_mailName) ? _mailAddress : string.Format("{0} <{1}>", _mailName, _mailAddress);
            string body = (_body ?? string.Empty) + Environment.NewLine + _logFileName;
            return string.Format("mailto:{0}?subject={1}&body={2}", Uri.EscapeDataString(to), Uri.EscapeDataString(_subject ?? Text), Uri.EscapeDataString(body));
        }
    }
}
