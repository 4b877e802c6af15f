using System;
using System.Web;
using System.Security.Principal;
using VideoOS.WebService.Common;

namespace VideoOS.Server.CommandAPI.WebService
{
    /// <summary>
    /// Provides common methods for communication
    /// </summary>
    static internal class CommunicationHelper
    {
        /// <summary>
        /// Configures all the message headers used in Proxies..
        /// </summary>
        /// <param name="proxy">Proxy configured to send message headers</param>
        static public void ConfigureDefaultMessageHeaders(IAdditionalMessageHeaders proxy)
        {
            // The cast requires the request to be authenticated with a Windows identity; any other
            // identity type throws InvalidCastException.
            WindowsIdentity windowsIdentity = (WindowsIdentity)HttpContext.Current.User.Identity;

            // send some additional headers
            proxy.AddMessageHeader("http://videoos.example/2/XProtectCSServerCommand", "HostAddress", HttpContext.Current.Request.UserHostAddress);
            // LOCAL_ADDR is the server address the request arrived on, while HostAddress is the
            // caller's address.
            proxy.AddMessageHeader("http://videoos.example/2/XProtectCSServerCommand", "LocalAddress", HttpContext.Current.Request.ServerVariables["LOCAL_ADDR"]);
            proxy.AddMessageHeader("http://videoos.example/2/XProtectCSServerCommand", "UserContextSid", windowsIdentity.User.ToString());
            proxy.AddMessageHeader("http://videoos.example/2/XProtectCSServerCommand", "UserContextDomain", windowsIdentity.Name.Split(new char[] { '\\' })[0]);
            proxy.AddMessageHeader("http://videoos.example/2/XProtectCSServerCommand", "UserContextName", windowsIdentity.Name.Split(new char[] { '\\' })[1]);
        }
    }
}
