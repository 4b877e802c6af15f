/*
 * Exchanges the request's token and the caller's host address for a username and password through
 * the server web service, then returns both as a small UTF-8 XML document. The service port comes
 * from the ServerPort app setting, and the service manager is disposed before the response is
 * built.
 */
using System;
using System.Globalization;
using System.Security;
using System.Text;
using System.Web;
using System.Configuration;
using VideoOS.Management.Common;
using VideoOS.Server.Webservice.Shared;
namespace VideoOS.Server
{
    public class ServerConnector : IHttpHandler, IWebServiceManagerExceptionHandler
    {
        #region IHttpHandler Members
        public bool IsReusable { get { return false; } }
        public void ProcessRequest(HttpContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            string token = context.Request.Params["token"];
            string userHostAddress = context.Request.UserHostAddress;
            string password = string.Empty;
            string username;
            // int.Parse throws if ServerPort is missing or not an integer, so the request fails
            // before any service call.
            using (ServerWebServiceManager sm = new ServerWebServiceManager(this, int.Parse(ConfigurationManager.AppSettings.Get("ServerPort"), CultureInfo.InvariantCulture)))
            {
                // The lambda captures password, so the value assigned through the out parameter
                // survives after the using block.
                username = sm.CallWithRetry(client => client.ValidateToken(out password, token, userHostAddress), null, (ex, ac) => false);
            }

            var sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.AppendLine("<methodresponse>");
            // Escape replaces XML-special characters so credential text cannot break the markup.
            sb.AppendFormat("<user>{0}</user>{1}", SecurityElement.Escape(username), Environment.NewLine);
            sb.AppendFormat("<pass>{0}</pass>{1}", SecurityElement.Escape(password), Environment.NewLine);
            sb.AppendLine("</methodresponse>");
            context.Response.ContentType = "text/xml";
            context.Response.ContentEncoding = Encoding.UTF8;
            // GetBytes emits no byte-order mark, so the body starts directly with the XML
            // declaration.
            context.Response.BinaryWrite(Encoding.UTF8.GetBytes(sb.ToString()));
        }
        public bool HandleException(Exception ex, Action exceptionTraceCall)
        {
            return true;
        }
        #endregion
    }
}
