/*
 * Sets up the API's "ServerAPI" logger and loads assemblies when the application starts. The
 * constructor attaches a handler that moves file-log paths under the common application data
 * folder, then fetches the shared static logger. Application_Start then loads every DLL under the
 * application base directory that is not already loaded. Startup failures are logged and rethrown,
 * except out-of-memory, which is rethrown without logging.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Reflection;

using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;
using System.Globalization;

namespace VideoOS.Server.CommandAPI.WebService
{
    public class Global : System.Web.HttpApplication
    {

        // Logging
        internal static VideoOS.Diagnostics.Logging.ILog Logger;

        public Global()
        {
            // The handler is attached before the logger is requested, so it is in place for any
            // log parameters read while GetLogger runs.
            LogManager.ModifyLogParameter += LogManager_ModifyLogParameter;
            Logger = VideoOS.Diagnostics.Logging.LogManager.GetLogger("ServerAPI");
        }

        protected void Application_Start(object sender, EventArgs e)
        {
            // Code that runs on application startup
            string extraInformation = string.Empty;
            try
            {
                PreLoad(AppDomain.CurrentDomain.BaseDirectory);
            }
            catch (OutOfMemoryException)
            {
                // Out-of-memory is rethrown at once, without trying to log.
                throw;
            }
            catch (Exception ex)
            {
                // The exception text fills {1}; after logging, the exception is rethrown so
                // startup still fails.
                Logger.LogError(string.Format(CultureInfo.InvariantCulture, "Preloading modules from path '{0}' failed: {1}" + extraInformation, AppDomain.CurrentDomain.BaseDirectory, ex));
                throw;
            }
        }

        /// <summary>
        /// Preload Loops through bin directory and "pre"loads all dlls
        /// </summary>
        /// <param name="path"></param>
        private static void PreLoad(string path)
        {
            // Subdirectories are searched too, not just the top folder.
            string[] files = Directory.GetFiles(path, "*.dll", SearchOption.AllDirectories);
            AssemblyName refMatch = null;
            foreach (string file in files)
            {
                // Files that are not managed assemblies throw BadImageFormatException and are
                // skipped; any other exception ends the loop and goes up to Application_Start.
                try
                {
                    refMatch = AssemblyName.GetAssemblyName(file);
                    // A file is loaded only when no assembly already in the AppDomain matches its
                    // name, which avoids loading the same assembly twice.
                    if (!AppDomain.CurrentDomain.GetAssemblies().Any(
                        assembly => AssemblyName.ReferenceMatchesDefinition(assembly.GetName(), refMatch)))
                    {
                        Assembly.LoadFrom(file);
                    }
                }
                catch (BadImageFormatException)
                {
                }
            }
        }

        protected void Session_Start(object sender, EventArgs e)
        {
        }

        protected void Application_PreRequestHandlerExecute(object sender, EventArgs e)
        {
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_Error(Object sender, EventArgs e)
        {
        }

        protected void Session_End(Object sender, EventArgs e)
        {
        }

        protected void Application_End(Object sender, EventArgs e)
        {

        }

        static void LogManager_ModifyLogParameter(object sender, LogManager.LogInitializeParameterEventArgs e)
        {
            if (e.LogType == "File")
            {
                if (e.Key == "Filename" || e.Key == "Archive")
                {
                    // For example, "~/Logs/api.log" becomes "\Logs\api.log"; that counts as
                    // rooted, so it is trimmed to "Logs\api.log" and then combined with the data
                    // folder.
                    string path = (string)e.Value2;
                    path = path.Replace("~", "").Replace("/", @"\");
                    if (Path.IsPathRooted(path))
                    {
                        path = path.TrimStart('\\');
                    }
                    e.Value = Path.Combine(OemResources.Instance.Server.CommonApplicationDataFolder, path);
                }
            }
        }
    }
}
