/*
 * Saves an OdDbDatabase drawing as an SVG file through an extension method, writing log output to
 * the given writer.
 */
using QualenixLib.Extensions;
using Teigha.TD;
using System.IO;

namespace WelveDex.Services
{
    internal static class SvgService
    {
        #region Save Svg
        public static bool SaveSvg(OdDbDatabase pDb, string svgFilePath, StreamWriter logFile)
        {
            return pDb.SaveSvg(svgFilePath, logFile);
        }
        #endregion
    }
}
