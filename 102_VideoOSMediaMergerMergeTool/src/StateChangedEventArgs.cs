using System;

namespace VideoOS.MediaMerger.MergeTool
{
	/// <summary>
	/// Event arguments for IJob.StateChanged events
	/// </summary>
	public class StateChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Job state before transition
		/// </summary>
		public JobState PreState { get; private set; }

		/// <summary>
		/// Job state after transition
		/// </summary>
		public JobState PostState { get; private set; }

		/// <summary>
		/// Internal so only the library creates these; subscribers can read PreState and PostState
		/// but cannot change them.
		/// </summary>
		internal StateChangedEventArgs(JobState preState, JobState postState)
		{
			PreState = preState;
			PostState = postState;
		}
	}
}
