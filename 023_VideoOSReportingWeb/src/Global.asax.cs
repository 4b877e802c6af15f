/*
 * Application handlers whose only work is writing each unhandled exception to the server log.
 */
using System;
using System.Globalization;
using VideoOS.Reporting.Web.Plugin.Base;

namespace VideoOS.Reporting.Web
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            var app = sender as System.Web.HttpApplication;
            // Server.ClearError is not called, so ASP.NET's normal error handling still runs after
            // logging.
            var ex = Server.GetLastError();
            try
            {
                // The message records the raw URL and the handler's type name for locating the
                // failing page.
                ServiceLogger.Instance?.LogToServerLog(ex, string.Format(CultureInfo.InvariantCulture, "Unhandled exception thrown at {0} in {1}", app.Context.Request.RawUrl, app?.Context?.CurrentHandler?.GetType().FullName), LogType.Error);
            }
            catch
            {
                // ignore exceptions raised in exception handling
            }
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }
    }
}
