using System;
using System.Net;

namespace VideoOS.Common.EnvironmentServices.Web
{
    /// <summary>Creates the web requests the registrars send, so callers can be given another transport.</summary>
    public interface IWebRequestFactory
    {
        WebRequest Create(Uri uri);
    }

    public class WebRequestFactory : IWebRequestFactory
    {
        public WebRequest Create(Uri uri) => WebRequest.Create(uri);
    }
}
