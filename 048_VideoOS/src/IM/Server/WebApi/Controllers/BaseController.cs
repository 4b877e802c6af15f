using System;
using System.Net;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Hosting;
using VideoOS.IM.Common.Service.Interfaces;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Service;
using System.Collections.Generic;
using System.Web;

namespace VideoOS.IM.Server.WebApi.Controllers
{
    /// <summary>
    /// Base of all controllers. Contains generic and shared functionality.
    /// </summary>
    public abstract class BaseController : ApiController
    {
        /// <summary>
        /// Use this data access layer in the Controllers.
        /// </summary>
        protected IDtoDAL DataAccessLayer;

        /// <summary>
        /// Constructor.
        /// </summary>
        protected BaseController() : this (GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementation())
        {}

        /// <summary>
        /// Constructor populating data access layer.
        /// </summary>
        /// <param name="dataAccessLayer">The Data Access Layer to use in the Controller</param>
        protected BaseController(IDtoDAL dataAccessLayer)
        {
            DataAccessLayer = dataAccessLayer;
        }

        /// <summary>
        /// Writes log entries to the audit log.
        /// </summary>
        /// <param name="messageId">Id of the action.</param>
        /// <param name="objectId">Id of the object.</param>
        protected async Task WriteAuditLogEntryAsync(Guid messageId, string objectId = null)
        {
            try
            {
                // All request data is read here, before queueing. HttpContext.Current and the
                // request are not available inside the background work item.
                var source = RequestContext.Url.Request.RequestUri.Host.ToUpperInvariant();
                // A missing "name" claim gives a null user, not an exception.
                var user = (RequestContext.Principal as ClaimsPrincipal)?.FindFirst("name")?.Value.ToUpperInvariant();
                var userLocation = HttpContext.Current.Request.UserHostAddress;
                // If the address is empty, or the DNS lookup fails, the raw address is logged as
                // the location.
                if (!string.IsNullOrEmpty(userLocation))
                {
                    try
                    {
                        var hostEntry = await Dns.GetHostEntryAsync(userLocation);
                        userLocation = hostEntry.HostName.ToUpperInvariant();
                    }
                    catch (Exception e)
                    {
                        LoggerProvider.Instance.Logger.LogWarning($"Error resolving DNS host name for {userLocation}: {e}");
                    }
                }

                var parameters = new Dictionary<string, string>();
                if (objectId != null)
                {
                    // The "id" parameter is added only when an object id is given, so actions
                    // without an object log an empty dictionary.
                    parameters.Add("id", objectId);
                }

                // The write runs after the response is sent, so a slow audit store does not delay
                // the request. Errors inside the work item are not caught by the catch below.
                HostingEnvironment.QueueBackgroundWorkItem(async (CancellationToken cancellationToken) =>
                {
                    await LoggerProvider.Instance.AuditLogger.WriteAuditLogEntryAsync(
                                            messageId,
                                            parameters,
                                            source,
                                            user,
                                            userLocation
                                            );
                });

            }
            catch (Exception e)
            {
                // An audit failure is logged and swallowed, so it never fails the user's request.
                LoggerProvider.Instance.Logger.LogError($"Audit logging error: {e}");
            }
        }
    }
}
