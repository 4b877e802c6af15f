/*
 * Serves incident activity log entries over Web API: a paged list, a single entry by id, and
 * creation. Every action gets the activity log DAL from the base controller's DataAccessLayer and
 * returns its response object as is, so success or failure travels inside that response. Reads are
 * tagged GENERIC_READ and creation GENERIC_WRITE, all against one shared GUID.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Newtonsoft.Json;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentActivityLog;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentActivityLog;
using VideoOS.IM.Common.Service.Interfaces;
using VideoOS.IM.Server.Logger.AuditLog;
using VideoOS.IM.Server.WebApi.Filters;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.WebApi.Controllers.webapi.v1
{
    public class IncidentActivityLogController : BaseController
    {
        public IncidentActivityLogController()
        {
        }

        /// <summary>
        /// Hands the supplied DAL to BaseController; the actions reach it only through
        /// DataAccessLayer.
        /// </summary>
        public IncidentActivityLogController(IDtoDAL dataAccessLayer) : base(dataAccessLayer)
        {
        }

        [CheckPermission("GENERIC_READ", "FBFB0321-AB7E-416D-8B8D-A558D24166FB")]
        public async Task<DtoIncidentActivityLogListResponse> GetAsync(string inPagingJson, CancellationToken cancellationToken)
        {
            DtoPaging paging = null;
            // A null, empty or whitespace-only query leaves paging null, and that null is passed
            // to the DAL; malformed JSON makes Json.NET throw before any DAL call.
            if (!string.IsNullOrWhiteSpace(inPagingJson))
            {
                paging = JsonConvert.DeserializeObject<DtoPaging>(inPagingJson);
            }
            return await DataAccessLayer.GetIncidentActivityLogDAL().GetListAsync(paging, cancellationToken);
        }

        [CheckPermission("GENERIC_READ", "FBFB0321-AB7E-416D-8B8D-A558D24166FB")]
        public async Task<DtoIncidentActivityLogResponse> GetAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetIncidentActivityLogDAL().GetAsync(id, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "FBFB0321-AB7E-416D-8B8D-A558D24166FB")]
        public async Task<DtoIncidentActivityLogResponse> PostAsync([FromBody] DtoIncidentActivityLog value, CancellationToken cancellationToken)
        {
            value.NullCheck();
            DtoIncidentActivityLogResponse response = await DataAccessLayer.GetIncidentActivityLogDAL().CreateAsync(value, cancellationToken);
            // The audit entry is written only after a successful create whose returned description
            // contains the exact, case-sensitive text "ReportPrinted"; a null description writes
            // no entry.
            if (response != null && response.Success && response.Value != null && response.Value.Description != null && response.Value.Description.Contains("ReportPrinted"))
            {
                // Awaited, so the caller gets the create response only after the audit write
                // completes; the incident id is passed as a string.
                await WriteAuditLogEntryAsync(AuditLogMessageIds.ReportPrinted, response.Value.IncidentId.ToString());
            }
            return response;
        }
    }
}
