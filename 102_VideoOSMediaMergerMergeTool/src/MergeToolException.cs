using System;
using System.Linq;

namespace VideoOS.MediaMerger.MergeTool
{
	/// <summary>
	/// Base exception for any exceptions from this tool
	/// </summary>
	public class MergeToolException : Exception
	{
		/// <summary>
		/// MergeToolException constructor
		/// </summary>
		public MergeToolException(string message) : base(message) { }

		/// <summary>
		/// MergeToolException constructor
		/// </summary>
		public MergeToolException(string message, Exception exception) : base(message, exception) { }
	}

	/// <summary>
	/// Thrown when a time out occurs while executing a merge or transcode job 
	/// This could stem from ffmpeg not able to support the video format or slow processing speed
	/// </summary>
	public class MergeToolTimeOutException : MergeToolException
	{
		/// <summary>
		/// MergeToolTimeOutException constructor
		/// </summary>
		public MergeToolTimeOutException(string message) : base(message) { }


		/// <summary>
		/// MergertoolTimeOutException constructor
		/// </summary>
		public MergeToolTimeOutException(string message, Exception exception) : base(message, exception) { }
	}

	/// <summary>
	/// Thrown when error is encountered during processing a specific source file, such as inaccessible or bad video format
	/// </summary>
	public class MergeToolSourceFileException : MergeToolException
	{
		/// <summary>
		/// Source file associated with this exception
		/// </summary>
		public SourceFile SourceFile { get; private set; }

		/// <summary>
		/// Reason associated with the source file exception
		/// </summary>
		public ExceptionReason ExceptionReason { get; private set; }

		/// <summary>
		/// MergeToolSourceFileException constructor
		/// </summary>
		public MergeToolSourceFileException(string message, ExceptionReason reason, SourceFile source, Exception exception) : base(message, exception)
		{
			// Carries the failing input, so callers can tell which source file caused the error
			// without parsing the message.
			SourceFile = source;
			ExceptionReason = reason;
		}
	}

	/// <summary>
	/// Thrown due to any exceptions or errors identified relating to the target file
	/// </summary>
	public class MergeToolTargetFileException : MergeToolException
	{
		/// <summary>
		/// Unlike the other exception properties, TargetFile has a public setter, so a handler can
		/// change it after the exception is thrown.
		/// </summary>
		public TargetFile TargetFile { get; set; }

		public ExceptionReason ExceptionReason { get; private set; }

		/// <summary>
		/// Job throws this when target or temp folder validation fails. The inner exception holds
		/// the underlying IO error, and the reason is OutputError.
		/// </summary>
		public MergeToolTargetFileException(string message, ExceptionReason reason, TargetFile target, Exception exception) : base(message, exception)
		{
			TargetFile = target;
			ExceptionReason = reason;
		}
	}
}
