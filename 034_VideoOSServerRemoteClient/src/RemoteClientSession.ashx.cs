using System;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;

namespace VideoOS.Server.RemoteClient
{
    /// <summary>
    /// Summary description for RemoteClientSession.
    /// </summary>
    public class RemoteClientSession : IHttpHandler
    {
        /// <summary>
        /// Implements the Login to the "Server".
        /// Returns a (fake) session id and a xml with status info about the server.
        /// NB: This station provides neither access control system not true session id!
        /// </summary>
        /// <param name="context">The <see cref="T:System.Web.HttpContext"/> object that provides
        /// references to the intrinsic server objects (for example, Request, Response,
        /// Session, and Server) used to service HTTP requests.</param>
        public void ProcessRequest(HttpContext context)
        {
            if (context == null) { throw new ArgumentNullException("context"); }

            HttpRequest req = context.Request;
            HttpResponse response = context.Response;
            
            // Buffered in memory so the finished document can be read back as one string. 1024
            // bytes is only the starting capacity.
            MemoryStream outputStream = new MemoryStream(1024);
            XmlWriterSettings settings = new XmlWriterSettings
                                             {
                                                 Encoding = Encoding.UTF8
                                             };
            
            // Disposing the writer flushes it, so ToArray must stay after this block or the
            // document may be cut short.
            using (XmlWriter writer = XmlWriter.Create(outputStream, settings))
            {
                // Passing true adds standalone="yes" to the declaration.
                writer.WriteStartDocument(true);
                writer.WriteStartElement("methodresponse");

                writer.WriteElementString("result", "ok");
                // Every login gets the same value, so clients cannot tell sessions apart by it.
                writer.WriteElementString("sessionid", "0");

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            // With Encoding.UTF8 the writer emits a byte order mark. GetString keeps it as a
            // leading U+FEFF character in content.
            string content = Encoding.UTF8.GetString(outputStream.ToArray());
            
            response.ContentType = "text/xml";
            response.Cache.SetCacheability(HttpCacheability.NoCache);
            response.Write(content);
        }

        /// <summary>
        /// Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"/> instance.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Web.IHttpHandler"/> instance is reusable; otherwise, false.</returns>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
