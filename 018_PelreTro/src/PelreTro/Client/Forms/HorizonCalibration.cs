/*
 * A borderless, topmost calibration window that turns held arrow buttons into repeated roll and
 * pitch step events. Pressing an arrow sets one axis of a shared CalibrationArgs to -1 or 1 and
 * the other to 0. It raises CalibrationEvent at once, then starts a timer that raises the same
 * args again on each tick until the mouse is released. Save, Reset and key presses go out through
 * public delegates that the owner assigns. Dragging the title label or panel moves the window, and
 * the arrow icons are chosen to match the light or dark theme.
 */
using System;
using System.Windows.Forms;
using VideoOS.Platform;

namespace PelreTro.Client.Forms
{
	internal partial class HorizonCalibration : System.Windows.Forms.Form
	{
		internal delegate void CalibrationArgsEventHandler(object sender, CalibrationArgs e);
		public event CalibrationArgsEventHandler CalibrationEvent;
		/// <summary>
		/// Drives the repeat while an arrow button is held. A Windows Forms timer ticks on the UI
		/// thread, so the args and handlers are touched from one thread only.
		/// </summary>
		readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		/// <summary>
		/// A single instance is reused for every event, so a handler that keeps the object sees
		/// later changes. For example, holding roll-increase sends Roll 1, Pitch 0 at once and
		/// again on each tick.
		/// </summary>
		CalibrationArgs mouseDownCalibrationArgs = new CalibrationArgs();

		public HorizonCalibration()
		{
			InitializeComponent();
			// The interval is in milliseconds, so a held button sends about ten more steps per
			// second after the first.
			timer.Interval = 100;
			timer.Tick += new EventHandler(Timer_Tick);
			ClientControl.Instance.RegisterUIControlForAutoTheming(this);
			VideoOS.Platform.Client.Theme theme = VideoOS.Platform.ClientControl.Instance.Theme;
			ForeColor = theme.TextColor;
			BackColor = theme.BackgroundColor;

			// A light theme gets black arrows and any other theme gets white ones, replacing the
			// white images the designer set.
			if (VideoOS.Platform.ClientControl.Instance.Theme.ThemeType == VideoOS.Platform.Client.ThemeType.Light)
			{
				this.buttonPitchDecrease.Image = Properties.Resources.baseline_arrow_downward_black_18dp;
				this.buttonPitchIncrease.Image = Properties.Resources.baseline_arrow_upward_black_18dp;
				this.buttonRollDecrease.Image = Properties.Resources.baseline_arrow_back_black_18dp;
				this.buttonRollIncrease.Image = Properties.Resources.baseline_arrow_forward_black_18dp;
			}
			else
			{
				this.buttonPitchDecrease.Image = Properties.Resources.baseline_arrow_downward_white_18dp;
				this.buttonPitchIncrease.Image = Properties.Resources.baseline_arrow_upward_white_18dp;
				this.buttonRollDecrease.Image = Properties.Resources.baseline_arrow_back_white_18dp;
				this.buttonRollIncrease.Image = Properties.Resources.baseline_arrow_forward_white_18dp;
			}
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			SendCalibrationEvent();
		}
		/// <summary>
		/// Sender is passed as null, so handlers can't tell which button produced the step.
		/// </summary>
		private void SendCalibrationEvent()
		{
			if (CalibrationEvent != null)
			{
				CalibrationEvent(null, mouseDownCalibrationArgs);
			}
		}

		/// <summary>
		/// These are callbacks the owner assigns for the Save and Reset buttons. The click handlers
		/// skip them when they are null.
		/// </summary>
		public System.EventHandler SaveEvent;
		public System.EventHandler ResetEvent;
		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (SaveEvent != null)
				SaveEvent(sender, e);
		}

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool ReleaseCapture();
		public const int WM_NCLBUTTONDOWN = 0xA1;
		public const int HT_CAPTION = 0x2;
		/// <summary>
		/// A left press on the title label or panel is sent to the window as a caption click
		/// (WM_NCLBUTTONDOWN with HT_CAPTION). Windows then runs its own move loop, which makes the
		/// borderless form draggable.
		/// </summary>
		private void moveOnMouseDownEvent(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// The pressed control holds mouse capture, which must be released before the
				// caption click can start the move.
				ReleaseCapture();
				SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
			}
		}

		/// <summary>
		/// All four arrow buttons share this handler, so releasing any of them stops the repeat.
		/// The last step stays in the args until the next press overwrites it.
		/// </summary>
		private void buttonCalibrate_MouseUp(object sender, MouseEventArgs e)
		{
			timer.Stop();
		}

		private void buttonReset_Click(object sender, EventArgs e)
		{
			if (ResetEvent != null)
				ResetEvent(sender, e);
		}

		/// <summary>
		/// Each press zeroes the other axis first, so one event moves only one axis. When no
		/// handler is attached, nothing is sent and no repeat starts.
		/// </summary>
		private void buttonRollDecrease_MouseDown(object sender, MouseEventArgs e)
		{
			if (CalibrationEvent != null)
			{
				mouseDownCalibrationArgs.Pitch = 0;
				mouseDownCalibrationArgs.Roll = -1;
				SendCalibrationEvent();
				timer.Start();
			}
		}

		private void buttonPitchDecrease_MouseDown(object sender, MouseEventArgs e)
		{
			if (CalibrationEvent != null)
			{
				mouseDownCalibrationArgs.Roll = 0;
				mouseDownCalibrationArgs.Pitch = -1;
				SendCalibrationEvent();
				timer.Start();
			}
		}

		private void buttonPitchIncrease_MouseDown(object sender, MouseEventArgs e)
		{
			if (CalibrationEvent != null)
			{
				mouseDownCalibrationArgs.Roll = 0;
				mouseDownCalibrationArgs.Pitch = 1;
				SendCalibrationEvent();
				timer.Start();
			}
		}

		private void buttonRollIncrease_MouseDown(object sender, MouseEventArgs e)
		{
			if (CalibrationEvent != null)
			{
				mouseDownCalibrationArgs.Pitch = 0;
				mouseDownCalibrationArgs.Roll = 1;
				SendCalibrationEvent();
				timer.Start();
			}
		}

		public System.Windows.Forms.KeyEventHandler OnKeyDownEvent;
		private void HorizonCalibration_KeyDown(object sender, KeyEventArgs e)
		{
			// Return saves and every other key is forwarded. Both delegates are called without a
			// null check, so they must be assigned before the form gets key input. With KeyPreview
			// the form sees each key first and the focused control then raises it again, so only
			// the form's call is handled.
			if (sender != this)
				return;
			if (e.KeyCode == Keys.Return)
				SaveEvent(sender, null);
			else
				OnKeyDownEvent(sender, e);
		}
	}
}
