/*
 * Authorizes a Web API action by asking a remote security service whether the caller holds one
 * action id for one kind. It gets a service-to-service access token and takes the caller's
 * identity from the "MigrateSid" claim, falling back to "sub". It then reads the management server
 * address from the registry and sends a one-action permission query through a client built from
 * that address and token. A denied check sets a 403 response, which stops the action; a missing
 * claim or address throws instead.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Service.OidcTokens;
using VideoOS.IM.Server.Service.WindowsRegistries;
using VideoOS.IM.Server.WebApi.Utils;

namespace VideoOS.IM.Server.WebApi.Filters
{
    class CheckPermissionAttribute : AuthorizeAttribute
    {
        private static readonly IWinRegistryService WinRegistryService = new WinRegistryService();

        private readonly string _actionId;
        private readonly string _kind;

        /// <summary>
        /// Both strings go unchanged into the permission query, where kind fills both of its kind
        /// arguments.
        /// </summary>
        public CheckPermissionAttribute(string actionId, string kind)
        {
            _actionId = actionId;
            _kind = kind;
        }

        /// <summary>
        /// The base authorization is not called, so only this remote check decides; leaving
        /// actionContext.Response null lets the action run.
        /// </summary>
        public override async Task OnAuthorizationAsync(HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            var accessToken = await S2STokenService.Instance.GetAccessTokenAsync();

            var principal = actionContext.RequestContext.Principal as ClaimsPrincipal;
            var identity = principal?.FindFirst("MigrateSid")?.Value;
            if (string.IsNullOrEmpty(identity))
            {
                identity = principal?.FindFirst("sub")?.Value;
                if (string.IsNullOrEmpty(identity))
                {
                    throw new InvalidOperationException("Claim 'MigrateSid'/'sub'(subject) not found");
                }
            }
            
            if (!await HasPermissionAsync(accessToken, identity))
            {
                var response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden);
                response.ReasonPhrase = "User does not have sufficient permissions to complete the operation";
                actionContext.Response = response;
            }
        }

        private async Task<bool> HasPermissionAsync(string accessToken, string identity)
        {
            var managementServerAddress = WinRegistryService.ReadRegistryValue("ManagementServerAddress", string.Empty);
            if (string.IsNullOrEmpty(managementServerAddress))
            {
                throw new InvalidOperationException("Management Server address not found in the registry");
            }

            var client = SecurityServiceHelper.CreateClient(new Uri(managementServerAddress), accessToken);
            try
            {
                var response = await client.HasPermissionByActionListAsync(
                    _kind,
                    identity,
                    new[] {_actionId},
                    _kind);

                // Exactly one action id was sent, so Single expects exactly one result and throws
                // on any other count.
                return response.Single();
            }
            finally
            {
                // Close only a client still usable; a faulted client is aborted, since Close on it
                // would throw.
                if (client.State == CommunicationState.Opened || client.State == CommunicationState.Created)
                {
                    client.Close();
                }
                else
                {
                    client.Abort();
                }
            }
        }
    }
}
