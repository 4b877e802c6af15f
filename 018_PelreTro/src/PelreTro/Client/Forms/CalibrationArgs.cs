using System;

namespace PelreTro.Client.Forms
{
	/// <summary>
	/// Each event carries a step of -1, 0 or 1 per telvonex, never an absolute angle.
	/// </summary>
	internal class CalibrationArgs : EventArgs
	{
		public CalibrationArgs()
		{

		}

		public int Roll { get; set; }

		public int Pitch { get; set; }
	}
}
