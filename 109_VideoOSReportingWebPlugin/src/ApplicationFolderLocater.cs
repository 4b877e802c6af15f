/*
 * Finds the folder that holds a given resource file: the executing assembly's directory if the
 * file is there, otherwise the app domain's base directory or its relative search path. The
 * fallback path is returned without checking that the file exists there.
 */
using System;
using System.IO;
using System.Reflection;
using VideoOS.Utilities.OemResource;

namespace VideoOS.Reporting.Web.Plugin
{
    class ApplicationFolderLocater : IApplicationFolderLocater
    {
        public string GetApplicationFolder(string resourceFileName)
        {
            string path;

            // Using reflection to lookup application folder for current executing assembly
            path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (!File.Exists(Path.Combine(path, resourceFileName)))
            {
                // Using reflection to lookup application folder for current app domain
                path = AppDomain.CurrentDomain.BaseDirectory;

                if (AppDomain.CurrentDomain.RelativeSearchPath != null
                    && AppDomain.CurrentDomain.RelativeSearchPath.Length > 0)
                {
                    // A rooted search path is used as is, and a relative one is resolved against
                    // the base directory. For example, base C:\site\ with search path bin gives
                    // C:\site\bin.
                    if (Path.IsPathRooted(AppDomain.CurrentDomain.RelativeSearchPath))
                    {
                        path = AppDomain.CurrentDomain.RelativeSearchPath;
                    }
                    else
                    {
                        path = (new DirectoryInfo(Path.Combine(
                            path,
                            AppDomain.CurrentDomain.RelativeSearchPath))).FullName;
                    }
                }
            }
            return path;
        }
    }
}
