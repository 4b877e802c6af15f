using System;
using System.Text.RegularExpressions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console
{
	internal class FrameProgressParser
	{
		/// <summary>
		/// Parses the FFmpeg console progress output to deduce number of frames merged/transcode
		/// This code is specific to FFmpeg provider, not to be used by core application logic
		/// </summary>
		internal FrameProgressParser()
		{

		}

		/// <summary>
		/// Extract fields from FFmpeg console progress output
		/// </summary>
		private bool ExtractNumber(string name, string data, out long frameNumber)
		{
			// Use a regular expression to find the pattern "name=  #"
			var match = Regex.Match(data, $@"{name}=\s*(\d+)");
			// name goes into the pattern unescaped, so it must contain no regex metacharacters.
			// Only the first match in the line is used.
			if (match.Success && match.Groups.Count >= 2)
			{
				if (long.TryParse(match.Groups[1].Value, out long result))
				{
					frameNumber = result;
					return true;
				}
			}
			// If there is no match, or the number is too large for a long, the result is 0 and
			// false.
			frameNumber = 0;
			return false;
		}

		private long _runningFrameCount;

		/// <summary>
		/// Parses FFmpeg console progress output to obtain progress information.
		/// This method is stateful and accumulates frame count statistics
		/// until a reset signal is recevied.
		/// Refer to FFmpeg source code for complete list of progress output fields.
		/// At every step, it accumulates progress output, returns false
		/// when number of frames transcoded is not yet available.
		/// When interval change is signalled via output string, 'progress',
		/// returns true and supplies total number of frames transcoded during
		/// the interval.
		/// </summary>
		/// 
		/// <returns>
		/// Returns true when total number of frames processed is available
		/// and resets running interval and restarts frame count.
		/// False while parsing is progress and there is no frame count avaialble.
		/// </returns>
		internal bool GetProcessedFrameCount(string data, out long frameNumber)
		{
			// data must not be null. A line starting with "progress" closes the interval: the sum
			// is returned and reset, so each true result covers only frames since the previous
			// one.
			if (data.StartsWith("progress"))
			{
				// Current interval is complete
				frameNumber = _runningFrameCount;
				_runningFrameCount = 0;
				return true;
			}

			frameNumber = 0;

			if (ExtractNumber("frame", data, out long f))
			{
				// Only the first matching field in a line counts. For example, frame=100,
				// drop_frames=5 and dup_frames=2 on separate lines give 103 at the next
				// "progress".
				_runningFrameCount += f;
				return false;
			}

			if (ExtractNumber("drop_frames", data, out long dropFrames))
			{
				_runningFrameCount += dropFrames;
				return false;
			}

			if (ExtractNumber("dup_frames", data, out long dupFrames))
			{
				// Duplicated frames are subtracted, so the total goes negative if dup_frames
				// arrives before any frame line.
				_runningFrameCount -= dupFrames;
				return false;
			}
			return false;
		}
	}
}
