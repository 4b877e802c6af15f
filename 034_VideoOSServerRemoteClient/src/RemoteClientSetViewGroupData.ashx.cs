using System;
using System.Web;
using System.Xml;

namespace VideoOS.Server.RemoteClient
{
    /// <summary>
    /// Summary description for RemoteClientSetViewGroupData.
    /// </summary>
    public class RemoteClientSetViewGroupData : IHttpHandler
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
        /// Updates the view group data - stores the view group data posted in the request for the viewgroup with 
        /// the id in the request and responds with the service's answer
        /// </summary>
        /// <param name="context">The <see cref="T:System.Web.HttpContext"/> object that provides
        /// references to the intrinsic server objects (for example, Request, Response,
        /// Session, and Server) used to service HTTP requests.</param>
        public void ProcessRequest(HttpContext context)
        {
            if (context == null) { throw new ArgumentNullException("context"); }

            var request = context.Request;
            var response = context.Response;

            var doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities named in the posted
            // XML.
            doc.XmlResolver = null;
            doc.Load(request.InputStream);

            // Expects <methodcall><viewgroup guid="..."><data>...</data></viewgroup></methodcall>.
            // A missing viewgroup, data or guid attribute raises NullReferenceException, which is
            // not caught.
            var methodcallNode = doc.SelectSingleNode("methodcall/viewgroup");
            var dataNode = methodcallNode.SelectSingleNode("data");

            var viewGroupId = new Guid(methodcallNode.Attributes["guid"].Value);
            // InnerXml holds only the children of data, not the data element itself.
            var viewGroupDataXml = dataNode.InnerXml;           

            string siteInfo = WebViewerClientService.CallWithRetryExceptionHandlingWebViewerClientService(
                delegate(Webservice.Shared.WebViewerClientService.WebViewerClientServiceClient client)
                {
                    // The id is sent in Guid's default hyphenated form. The service's answer goes
                    // back to the client unchanged.
                    return client.UpdateViewDataInfo(viewGroupId.ToString(), viewGroupDataXml);
                }, null, System.Security.Principal.WindowsIdentity.GetCurrent());

            response.ContentType = "text/xml";
            response.Cache.SetCacheability(HttpCacheability.NoCache);
            response.Write(siteInfo);
        }
    }
}
