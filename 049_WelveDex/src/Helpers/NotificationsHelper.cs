/*
 * Shows a message in a message box, or writes it to the console with an icon-based prefix when
 * Muted is set. An exception is shown as the text from ExceptionsHelper.ExceptionToString.
 */
using System;
using System.Windows.Forms;

namespace WelveDex.Helpers
{
	internal static class NotificationsHelper
	{
		static NotificationsHelper()
		{
			Muted = false;
		}

		internal static bool Muted { get; set; }
		internal static void Alert(string msg, MessageBoxIcon icon = MessageBoxIcon.None)
		{
			if (Muted)
			{
				string msgtoprint = msg;
				// None and Question print without a prefix. Any icon value outside the listed
				// cases throws.
				switch (icon)
				{
					case MessageBoxIcon.None:
						break;
					case MessageBoxIcon.Hand:
						msgtoprint = $"[Error] {msg}";
						break;
					case MessageBoxIcon.Question:
						break;
					case MessageBoxIcon.Exclamation:
						msgtoprint = $"[Warning] {msg}";
						break;
					case MessageBoxIcon.Asterisk:
						msgtoprint = $"[Info] {msg}";
						break;
					default:
						throw new ArgumentOutOfRangeException(nameof(icon), icon, null);
				}

				Console.WriteLine(msgtoprint);
			}
			else
				MessageBox.Show(msg, @"Top Viewer", MessageBoxButtons.OK, icon);
		}

		internal static void Alert(this Exception ex)
		{
			var str = ExceptionsHelper.ExceptionToString(ex);
			Alert(str);
		}
	}
}
