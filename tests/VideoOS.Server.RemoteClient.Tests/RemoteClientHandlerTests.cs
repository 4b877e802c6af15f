/*
 * Runs the remote-client HTTP handlers through Program.Serve against a WCF ViewerService that
 * echoes what it receives. Each Serve call hosts a new ViewerService on a free loopback port and
 * passes that port to the handler, then closes the host. The tests check the session reply, that
 * the caller's address travels in a header, reading view-group data by GUID, and storing posted
 * XML. Bad input shows up as HTTP 500 carrying the exception type.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using VideoOS.Server.RemoteClient;
using VideoOS.Server.Webservice.Shared.WebViewerClientService;
using WebHandlerHost;
using Xunit;

namespace VideoOS.Server.RemoteClient.Tests
{
    public class RemoteClientHandlerTests
    {
        /// <summary>The management server's web-viewer client service, answering with what it was asked.</summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class ViewerService : IWebViewerClientService
        {
            /// <summary>
            /// The caller's address is read from a HostAddress message header in the
            /// WebViewerClientService namespace, so a handler that does not send it fails this
            /// lookup.
            /// </summary>
            private static string Caller() => OperationContext.Current.IncomingMessageHeaders.GetHeader<string>("HostAddress", NamespaceInfo.WebViewerClientService);
            public string QuerySystemInfo() => "<system caller=\"" + Caller() + "\"/>";
            public string QuerySiteInfo() => "<site/>";
            public string QueryViewGroupInfo() => "<viewgroups/>";
            public string QueryViewDataInfo(string viewGroupId) => "<data id=\"" + viewGroupId + "\"/>";
            /// <summary>
            /// Echoing the id and the raw XML lets the test see exactly what the handler forwarded.
            /// </summary>
            public string UpdateViewDataInfo(string viewGroupId, string viewGroupDataXml) => "<updated id=\"" + viewGroupId + "\">" + viewGroupDataXml + "</updated>";
        }

        /// <summary>
        /// The free port is found by binding to port 0 and releasing it, and is then given both to
        /// the WCF host and to Program.Serve.
        /// </summary>
        private static string Serve(Type handler, string query, string body = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var host = new ServiceHost(new ViewerService(), new Uri("http://localhost:" + port + "/ManagementServer/WebViewerClientService.svc"));
            host.AddServiceEndpoint(typeof(IWebViewerClientService), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                // No config file is passed, and the optional body becomes the request body.
                return Program.Serve(new Uri(handler.Assembly.CodeBase).LocalPath, handler.FullName, query, null, body, port, new string[0]);
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void SessionAnswersOkWithSessionZero()
        {
            // The session handler replies ok with session id 0.
            Assert.Contains("<result>ok</result><sessionid>0</sessionid>", Serve(typeof(RemoteClientSession), ""));
        }

        [Fact]
        public void SystemInfoComesFromTheServiceWithTheCallersAddress()
        {
            // The handler reports the local caller as 127.0.0.1.
            Assert.Contains("<system caller=\"127.0.0.1\"/>", Serve(typeof(RemoteClientSystemInfo), ""));
        }

        [Fact]
        public void ViewGroupDataIsReadByGuidAndRefusedWithoutOne()
        {
            var id = Guid.NewGuid();
            Assert.Contains("<data id=\"" + id + "\"/>", Serve(typeof(RemoteClientGetViewGroupData), "guid=" + id));
            // A guid value that does not parse fails as System.FormatException.
            Assert.StartsWith("HTTP 500 System.FormatException", Serve(typeof(RemoteClientGetViewGroupData), "guid=nope"));
        }

        [Fact]
        public void PostedViewGroupDataIsStored()
        {
            var id = Guid.NewGuid();
            string response = Serve(typeof(RemoteClientSetViewGroupData), "", "<methodcall><viewgroup guid=\"" + id + "\"><data><view name=\"a\"/></data></viewgroup></methodcall>");
            // The view element comes back reserialized, with a space before "/>", so the handler
            // parses and rewrites the posted XML rather than passing the text through.
            Assert.Contains("<updated id=\"" + id + "\"><view name=\"a\" /></updated>", response);
            // An unclosed methodcall element fails as System.Xml.XmlException.
            Assert.StartsWith("HTTP 500 System.Xml.XmlException", Serve(typeof(RemoteClientSetViewGroupData), "", "<methodcall>"));
        }
    }
}
