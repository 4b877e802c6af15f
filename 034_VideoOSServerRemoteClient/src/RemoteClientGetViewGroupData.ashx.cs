using System;
using System.Web;

namespace VideoOS.Server.RemoteClient
{
    /// <summary>
    /// Summary description for RemoteClientGetViewGroupData.
    /// </summary>
    public class RemoteClientGetViewGroupData : IHttpHandler
    {
        /// <summary>
        /// Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"/> instance.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Web.IHttpHandler"/> instance is reusable; otherwise, false.
        /// </returns>
        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// Exposes the view group data - responds with the current view group data for the viewgroup with 
        /// the id in the request
        /// </summary>
        /// <param name="context">The <see cref="T:System.Web.HttpContext"/> object that provides
        /// references to the intrinsic server objects (for example, Request, Response,
        /// Session, and Server) used to service HTTP requests.</param>
        public void ProcessRequest(HttpContext context)
        {
            if (context == null) { throw new ArgumentNullException("context"); }

            var request = context.Request;
            var response = context.Response;

            // Request[] searches the query string, form, cookies and server variables. A missing
            // guid throws ArgumentNullException and a malformed one throws FormatException;
            // neither is caught here.
            var viewGroupId = new Guid(request["guid"]);

            // Calls the service as the current Windows identity, with no trace callback.
            string siteInfo = WebViewerClientService.CallWithRetryExceptionHandlingWebViewerClientService(
                delegate(Webservice.Shared.WebViewerClientService.WebViewerClientServiceClient client)
                {
                    // The id goes to the service in Guid's default hyphenated form, whatever
                    // format the client sent.
                    return client.QueryViewDataInfo(viewGroupId.ToString());
                }, null, System.Security.Principal.WindowsIdentity.GetCurrent());

            response.ContentType = "text/xml";
            // Not cached, so every request sees the current data.
            response.Cache.SetCacheability(HttpCacheability.NoCache);
            response.Write(siteInfo);
        }
    }
}
