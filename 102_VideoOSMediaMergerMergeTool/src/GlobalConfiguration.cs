using System.IO;

namespace VideoOS.MediaMerger.MergeTool
{
	/// <summary>
	/// This class is to be used only during the integtration process
	/// </summary>
	public static class GlobalConfiguration
	{
		/// <summary>
		/// FFmpegInstallFolder is set to installer auto-detected FFmpeg install
		/// Calling JobManager.CreateJob later on with this set automatically 
		/// execute the job with FFmpeg pre-installed in the box
		/// </summary>
		public static DirectoryInfo FFmpegInstallFolder { get; set; }
	}
}
