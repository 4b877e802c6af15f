using System.Windows.Forms;

namespace VideoOS.Utilities.WinFormsExtensions
{
    public static class NotifyIconExtensions
    {
        /// <summary>
        /// The tray tool tip holds at most 63 characters (a longer Text throws); a longer text is
        /// cut and ends in "...".
        /// </summary>
        public const int MaxTextLength = 63;

        public static void SetText(this NotifyIcon notifyIcon, string text)
        {
            if (text != null && text.Length > MaxTextLength)
                text = text.Substring(0, MaxTextLength - 3) + "...";
            notifyIcon.Text = text;
        }
    }
}
