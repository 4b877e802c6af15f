/*
 * Runs one call against the web viewer client service on behalf of the current HTTP request, under
 * the given Windows identity. It takes the port from the request, impersonates the identity and
 * opens a manager that uses ExceptionHandler. It then adds the caller's and the server's addresses
 * as outgoing message headers and hands the call to the manager's retry logic. Everything reads
 * HttpContext.Current, so it must run on a request thread.
 */
using System;
using System.Security.Principal;
using System.Web;
using System.ServiceModel;
using VideoOS.Server.Webservice.Shared.WebViewerClientService;

using VideoOS.Management.Common;

namespace VideoOS.Server.RemoteClient
{
    internal class WebViewerClientService
    {
        private WebViewerClientService()
        {            
        }
        
        internal static TResult CallWithRetryExceptionHandlingWebViewerClientService<TResult>
            (Func<WebViewerClientServiceClient, TResult> call, Action exceptionTraceCall, WindowsIdentity id)
        {
            int port;
            // A missing or non-numeric SERVER_PORT falls back to 80.
            if (!(int.TryParse(HttpContext.Current.Request.ServerVariables["SERVER_PORT"], out port)))
                port = 80;

            // Impersonation starts before the try, so Undo runs only once it has succeeded.
            var impersonationContext = id.Impersonate();
            
            try
            {
                using (var manager = new WebViewerClientServiceManager(new ExceptionHandler(), port))
                {
                    manager.EnsureConnection();
                    
                    //Since locking callbacks do not have http context - we need to inject current server info here
                    string serverLocalAddr = HttpContext.Current.Request.ServerVariables["LOCAL_ADDR"];
                    string remoteAddr = HttpContext.Current.Request.UserHostAddress;

                    // The headers apply only while this scope is open, so the call must be made
                    // inside it.
                    using(new OperationContextScope(manager.Instance.InnerChannel))
                    {
                        var httpHeader = new MessageHeader<string>(remoteAddr);
                        var untypedHeader = httpHeader.GetUntypedHeader("HostAddress", "http://schemas.videoos/WebViewerClientService/2007/05/01");
                        OperationContext.Current.OutgoingMessageHeaders.Add(untypedHeader);

                        var localHeader = new MessageHeader<string>(serverLocalAddr);
                        var untypedLocalHeader = localHeader.GetUntypedHeader("LocalAddress", "http://schemas.videoos/WebViewerClientService/2007/05/01");
                        OperationContext.Current.OutgoingMessageHeaders.Add(untypedLocalHeader);

                        return manager.CallWithRetry(call, exceptionTraceCall);
                    }
                }
            }
            finally
            {
                // Undo runs even when the call throws, so the request thread does not keep the
                // impersonated identity.
                impersonationContext.Undo();
            }
        }
    }
}
