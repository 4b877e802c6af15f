using System.Collections.Generic;

namespace VideoOS.MediaMerger.MergeTool
{
	/// <summary>
	/// Result after completing a job
	/// </summary>
	public class JobResult
	{
		/// <summary>
		/// Merge Status object, result is not final unless ResultCode is 'Success'
		/// </summary>
		public ResultCode ResultCode { get; private set; } = ResultCode.Failed;

		/// <summary>
		/// Updated source files after the merge job
		/// May have FileStatus set to Merge or OrphanMerge since Merge is a cumulative job
		/// </summary>
		public IEnumerable<SourceFile> SourceFiles;

		/// <summary>
		/// ResultCode starts as Failed, but this constructor always overwrites it. SourceFiles is a
		/// public field, so callers can replace it.
		/// </summary>
		public JobResult(IEnumerable<SourceFile> sourceFiles, ResultCode resultCode)
		{
			SourceFiles = sourceFiles;
			ResultCode = resultCode;
		}
	}
}
