/*
 * Switches on Swagger description and the Swagger UI for the global Web API configuration when
 * Register is called, describing a single API version.
 */
using Swashbuckle.Application;
using System.Web.Http;

namespace VideoOS.IM.Server.WebApi.App_Start
{
    /// <summary>
    /// Enables swagger
    /// </summary>
    public class SwaggerConfig
    {
        /// <summary>
        /// Register
        /// </summary>
        public static void Register()
        {
            GlobalConfiguration.Configuration
                    .EnableSwagger(c =>
                    {
                        c.SingleApiVersion("v1", "IncidentManager WebAPI");
                    })
                    .EnableSwaggerUi(c =>
                    {
                        // Adds an API key box to the UI whose value is sent as the Authorization
                        // header.
                        c.EnableApiKeySupport("Authorization", "header");
                 });
        }
    }
}
