using System;
using System.Web;

namespace VideoOS.Server.RemoteClient
{
    /// <summary>
    /// Summary description for RemoteClientSystemInfo.
    /// </summary>
    public class RemoteClientSystemInfo : IHttpHandler
    {
        /// <summary>
        /// Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"/> instance.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Web.IHttpHandler"/> instance is reusable; otherwise, false.
        /// </returns>
        public bool IsReusable
        {
            // Not reusable, so ASP.NET creates one handler per request.
            get { return false; }
        }

        /// <summary>
        /// Exposes the system information - responds with the current system information XML
        /// </summary>
        /// <param name="context">The <see cref="T:System.Web.HttpContext"/> object that provides
        /// references to the intrinsic server objects (for example, Request, Response,
        /// Session, and Server) used to service HTTP requests.</param>
        public void ProcessRequest(HttpContext context)
        {
            if (context == null) { throw new ArgumentNullException("context"); }

            HttpResponse response = context.Response;

            // Queries the service impersonating the current Windows identity, with no trace
            // callback.
            string siteInfo = WebViewerClientService.CallWithRetryExceptionHandlingWebViewerClientService(
                delegate(Webservice.Shared.WebViewerClientService.WebViewerClientServiceClient client)
                {
                    return client.QuerySystemInfo();
                }, null, System.Security.Principal.WindowsIdentity.GetCurrent());
            response.ContentType = "text/xml";
            // Not cached, so each request reflects the current system state.
            response.Cache.SetCacheability(HttpCacheability.NoCache);
            response.Write(siteInfo);
        }
    }
}
