using System.Web.Http;
using VideoOS.IM.Server.WebApi.Filters;

namespace VideoOS.IM.Server.WebApi.App_Start
{
    /// <summary>
    /// Routes and global filters of the web API: controllers under webapi/v1/{controller}/{id},
    /// every request behind the licence filter.
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute("IncidentManagerWebApi", "webapi/v1/{controller}/{id}", new { id = RouteParameter.Optional });
            config.Filters.Add(new LicensingFilter());
        }
    }
}
