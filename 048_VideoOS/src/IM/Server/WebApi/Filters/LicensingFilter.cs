/*
 * Rejects each request with 402 Payment Required while the license service reports the license
 * invalid, naming the application in the reason phrase. Otherwise it hands over to the base
 * authorization filter.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VideoOS.IM.Server.Service.Licenses;
using VideoOS.IM.Server.Service.OEM;

namespace VideoOS.IM.Server.WebApi.Filters
{
    class LicensingFilter : AuthorizationFilterAttribute
    {
        public override async Task OnAuthorizationAsync (HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            if (LicenseValidationStatusService.Instance.IsLicenseValid == false)
            {
                var response = actionContext.Request.CreateResponse(HttpStatusCode.PaymentRequired);
                response.ReasonPhrase = $"The current license is not compatible with '{OemResourceService.Instance.IncidentManagerApplicationNameLong}'. Check the logs for more details.";
                actionContext.Response = response;
                // Returning here keeps the 402 response set and skips the base filter.
                return;
            }

            // Only do more if we are licensed.
            await base.OnAuthorizationAsync(actionContext, cancellationToken).ConfigureAwait(false);
        }
    }
}
