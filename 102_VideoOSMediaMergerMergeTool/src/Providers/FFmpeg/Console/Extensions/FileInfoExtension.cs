using System.IO;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

/// <summary>
/// Extention methods for the <see cref="FileInfo" /> class.
/// </summary>
public static class FileInfoExtension
{
    /// <summary>
    /// Checks if the file exists and has data.
    /// </summary>
    /// <param name="file">The <see cref="FileInfo" /> class object representing the file</param>
    /// <returns>True if the file exists and has data</returns>
    public static bool ExistsAndHasData(this FileInfo file)
    {
        // Refresh is required because FileInfo caches Exists and Length from its first query.
        // Without it, a file written by ffmpeg after that query would look missing or empty.
        file.Refresh();
        return file.Exists && file.Length > 0;
    }
}
