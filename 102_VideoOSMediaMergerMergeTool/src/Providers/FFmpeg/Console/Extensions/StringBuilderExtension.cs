using System;
using System.Text;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

/// <summary>
/// Extensions methods for the <see cref="StringBuilder" /> class.
/// </summary>
public static class StringBuilderExtension
{
    /// <summary>
    /// Adds a seprate character if the builder is not empty.
    /// </summary>
    /// <param name="builder">The builder to alter</param>
    /// <returns>The altered builder</returns>
    public static StringBuilder AddSpace(this StringBuilder builder)
    {
        // Separator-first appending: every Build* step calls this first, so arguments join with
        // single spaces and the string never starts with one.
        if (builder.Length > 0) builder.Append(' ');
        return builder;
    }
}
