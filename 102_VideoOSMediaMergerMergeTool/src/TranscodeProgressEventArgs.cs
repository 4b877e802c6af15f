using System;

namespace VideoOS.MediaMerger.MergeTool
{
	/// <summary>
	/// Event arguments for IJob.TranscodeProgress events
	/// </summary>
	public class TranscodeProgressEventArgs : EventArgs
	{
		/// <summary>
		/// Current video file being merged or transcoded
		/// </summary>
		public SourceFile SourceFile { get; private set; }

		/// <summary>
		/// Total number of source files to be merged
		/// </summary>
		public int TotalCount { get; private set; }

		/// <summary>
		/// Index of source file currently being merged and transcoded, [0..TotalCount-1]
		/// </summary>
		public int CurrentIndex { get; private set; }

		/// <summary>
		/// Total number of video frames in all source files
		/// </summary>
		public int TotalProgress { get; private set; }

		/// <summary>
		/// Total number of video frames transcoded so far
		/// </summary>
		public int CurrentProgress { get; private set; }

		/// <summary>
		/// Both progress values count frames across all source files, so overall completion is
		/// CurrentProgress / TotalProgress. For example, 1500 of 6000 frames is 25 percent. Check
		/// that TotalProgress is nonzero before dividing.
		/// </summary>
		internal TranscodeProgressEventArgs(SourceFile sourceFile, int totalCount, int currentIndex, int totalProgress, int currentProgress)
		{
			SourceFile = sourceFile;
			TotalCount = totalCount;
			CurrentIndex = currentIndex;
			TotalProgress = totalProgress;
			CurrentProgress = currentProgress;
		}
	}
}
