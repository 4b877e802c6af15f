using System.IO;

namespace VideoOS.MediaMerger.MergeTool
{
	/// <summary>
	/// A single source file that is to be included in the job
	/// </summary>
	public class SourceFile
	{
		/// <summary>
		/// File on disk identified to this source file
		/// </summary>
		public FileInfo File { get; private set; }

		/// <summary>
		/// Current status associated with this source file in the last run
		/// </summary>
		public FileStatus FileStatus { get; set; }

		/// <summary>
		/// Guid for this instance
		/// </summary>
		public System.Guid Id { get; } = System.Guid.NewGuid();

		/// <summary>
		/// SourceFile constructor
		/// </summary>
		public SourceFile(FileInfo file)
		{
			// A null file is rejected here, so File is never null and validation can call Refresh
			// on it unchecked. Each instance gets its own Id, even for the same path.
			if (file == null) { throw new System.ArgumentNullException(nameof(file)); }
			File = file;
		}

		/// <summary>
		/// Generic object tag that can be associated to this instance, this is not utilized by the library
		/// </summary>
		public object Tag { get; set; }
	}
}
