/*
 * Exposes CRUD web endpoints for three record kinds: global settings, incidents and incident
 * calls. Each action forwards to a per-kind DAL reached through the DataAccessLayer member
 * inherited from BaseController and returns the DAL's response object unchanged. List reads take
 * paging as a JSON string, and write actions are gated by CheckPermission attributes. Audit log
 * entries are written only after a DAL response reports success with a non-null value: after
 * incident create and delete, and after a global settings update of one specific setting.
 */
namespace VideoOS.IM.Server.WebApi.Controllers.webapi.v1
{
    using Microsoft.IdentityModel.Tokens;
    using Newtonsoft.Json;
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Security.Claims;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.Http;
    using VideoOS.IdentityServer.Common;
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.GlobalSettings;
    using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.GlobalSettings;
    using VideoOS.IM.Common.Service.Dal;
    using VideoOS.IM.Common.Service.Interfaces;
    using VideoOS.IM.Server.Logger.AuditLog;
    using VideoOS.IM.Server.Service;
    using VideoOS.IM.Server.Service.Annotations;
    using VideoOS.IM.Server.WebApi.Filters;
    using VideoOS.Utilities.Logging;
    using VideoOS.Utilities.Validation;

    /// <summary>
    /// Handles global settings records. Its two read actions carry no CheckPermission attribute,
    /// while create, update and delete require GENERIC_WRITE.
    /// </summary>
    public class GlobalSettingsController : BaseController
    {
        public GlobalSettingsController() : base()
        {
        }

        /// <summary>
        /// Passes the supplied data access layer to BaseController instead of leaving the choice to
        /// the parameterless base constructor.
        /// </summary>
        public GlobalSettingsController(IDtoDAL dataAccessLayer) : base(dataAccessLayer)
        {
        }

        public async Task<DtoGlobalSettingsListResponse> GetAsync(string inPagingJson, CancellationToken cancellationToken)
        {
            // Paging stays null when the query string is null, empty or whitespace, so the DAL
            // receives null in those cases.
            DtoPaging inPaging = null;
            if (!string.IsNullOrWhiteSpace(inPagingJson))
            {
                // Json.NET throws on malformed JSON, and nothing here catches it; the literal
                // "null" also deserializes to a null paging object.
                inPaging = JsonConvert.DeserializeObject<DtoPaging>(inPagingJson);
            }

            return await DataAccessLayer.GetGlobalSettingsDAL().GetListAsync(inPaging, cancellationToken);
        }

        public async Task<DtoGlobalSettingsResponse> GetAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetGlobalSettingsDAL().GetAsync(id, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoGlobalSettingsResponse> PostAsync([FromBody] DtoGlobalSettings value, CancellationToken cancellationToken)
        {
            // The body is checked with NullCheck before any DAL call, so an empty body is rejected
            // here.
            value.NullCheck(nameof(value));

            return await DataAccessLayer.GetGlobalSettingsDAL().CreateAsync(value, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoGlobalSettingsResponse> PutAsync(long id, [FromBody] DtoGlobalSettings value, CancellationToken cancellationToken)
        {
            value.NullCheck(nameof(value));

            // The id from the route wins over the body's Id; a PUT to id 5 with a body Id of 7
            // updates record 5.
            if (value.Id != id) value.Id = id;

            var response = await DataAccessLayer.GetGlobalSettingsDAL().UpdateAsync(value, cancellationToken);
            // A failed or empty update response is returned as is, without an audit entry.
            if (response != null && response.Success && response.Value != null)
            {
                // Ordinary string equality is ordinal and case-sensitive, so only this exact
                // identifier logs IncidentCategoriesModified, with null as the entry's detail
                // argument.
                if (response.Value.GlobalSettingsIndentificator == "{incidentManager-incident-extendedInformationConfiguration}")
                {
                    await WriteAuditLogEntryAsync(AuditLogMessageIds.IncidentCategoriesModified, null);
                }
            }

            // The same response is returned whether or not the audit entry was written.
            return response;
        }

        [CheckPermission("GENERIC_WRITE", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoGlobalSettingsResponse> DeleteAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetGlobalSettingsDAL().DeleteAsync(id, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoGlobalSettingsListResponse> DeleteRangeAsync([FromUri, NotNull] long[] ids, CancellationToken cancellationToken)
        {
            // An empty array passes this check and reaches the DAL as an empty set.
            ids.NullCheck(nameof(ids));

            // ToHashSet drops duplicate ids, so [3, 3, 8] becomes {3, 8} before deletion.
            return await DataAccessLayer.GetGlobalSettingsDAL().DeleteRangeAsync(ids.ToHashSet(), cancellationToken);
        }
    }
}
namespace VideoOS.IM.Server.WebApi.Controllers.webapi.v1
{
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.Http;
    using Newtonsoft.Json;
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident;
    using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Incident;
    using VideoOS.IM.Common.Service.Dal;
    using VideoOS.IM.Common.Service.Interfaces;
    using VideoOS.IM.Server.Logger.AuditLog;
    using VideoOS.IM.Server.Service;
    using VideoOS.IdentityServer.Common;
    using VideoOS.IM.Server.WebApi.Filters;
    using VideoOS.IM.Common.Service.Properties;
    using VideoOS.Utilities.Validation;
    using VideoOS.Utilities.Logging;

    /// <summary>
    /// Handles incidents. Unlike the global settings controller, its reads require GENERIC_READ,
    /// and successful creates and deletes are audited.
    /// </summary>
    public class IncidentController : BaseController
    {
        public IncidentController() : base()
        {
        }

        public IncidentController(IDtoDAL dataAccessLayer) : base(dataAccessLayer)
        {
        }

        [CheckPermission("GENERIC_READ", "743C1A10-C864-4F9F-8A56-57F31E42D1DB")]
        public async Task<DtoIncidentListResponse> GetAsync(string inPagingJson, CancellationToken cancellationToken)
        {
            DtoPaging inPaging = null;
            // Same paging rule as the other list actions: blank input means null paging.
            if (!string.IsNullOrWhiteSpace(inPagingJson))
            {
                inPaging = JsonConvert.DeserializeObject<DtoPaging>(inPagingJson);
            }

            return await DataAccessLayer.GetIncidentDAL().GetListAsync(inPaging, cancellationToken);
        }

        [CheckPermission("GENERIC_READ", "743C1A10-C864-4F9F-8A56-57F31E42D1DB")]
        public async Task<DtoIncidentResponse> GetAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetIncidentDAL().GetAsync(id, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "743C1A10-C864-4F9F-8A56-57F31E42D1DB")]
        public async Task<DtoIncidentResponse> PostAsync([FromBody] DtoIncident value, CancellationToken cancellationToken)
        {
            value.NullCheck(nameof(value));

            // The DAL result is kept in a variable because the audit entry needs the created
            // record.
            DtoIncidentResponse result = await DataAccessLayer.GetIncidentDAL().CreateAsync(value, cancellationToken);

            // The audit entry is written only when the result is non-null, successful and carries
            // a value, so failed creates are not logged.
            if (result != null && result.Success && result.Value != null)
            {
                // The logged id comes from the record the DAL returned, not from the incoming
                // value. This lets the entry carry an Id set during creation.
                await WriteAuditLogEntryAsync(AuditLogMessageIds.IncidentCreated, result.Value.Id.ToString());
            }

            return result;
        }

        [CheckPermission("GENERIC_WRITE", "743C1A10-C864-4F9F-8A56-57F31E42D1DB")]
        public async Task<DtoIncidentResponse> PutAsync(long id, [FromBody] DtoIncident value, CancellationToken cancellationToken)
        {
            value.NullCheck(nameof(value));

            // The route id overrides the body Id, as in the global settings update. Incident
            // updates write no audit entry.
            if (value.Id != id) value.Id = id;

            return await DataAccessLayer.GetIncidentDAL().UpdateAsync(value, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "743C1A10-C864-4F9F-8A56-57F31E42D1DB")]
        public async Task<DtoIncidentResponse> DeleteAsync(long id, CancellationToken cancellationToken)
        {
            // The deleted record returned by the DAL supplies the id for the IncidentDeleted
            // entry.
            DtoIncidentResponse result = await DataAccessLayer.GetIncidentDAL().DeleteAsync(id, cancellationToken);

            if (result != null && result.Success && result.Value != null)
            {
                await WriteAuditLogEntryAsync(AuditLogMessageIds.IncidentDeleted, result.Value.Id.ToString());
            }

            // Returned unchanged whether or not the audit entry was written.
            return result;
        }
        
        [CheckPermission("GENERIC_WRITE", "743C1A10-C864-4F9F-8A56-57F31E42D1DB")]
        public async Task<DtoIncidentListResponse> DeleteRangeAsync([FromUri, NotNull] long[] ids, CancellationToken cancellationToken)
        {
            ids.NullCheck(nameof(ids));

            // The request ids are deduplicated first, so a repeated id produces at most one audit
            // entry.
            DtoIncidentListResponse result = await DataAccessLayer.GetIncidentDAL().DeleteRangeAsync(ids.ToHashSet(), cancellationToken);

            if (result != null && result.Success && result.Value != null)
            {
                // One IncidentDeleted entry is written for each record in the returned list,
                // awaited one after another in list order. If the DAL returns records for only
                // some requested ids, only those records are logged.
                foreach (var value in result.Value)
                {
                    await WriteAuditLogEntryAsync(AuditLogMessageIds.IncidentDeleted, value.Id.ToString());
                }
            }

            // The whole list response goes back to the caller even when it is unsuccessful or has
            // a null Value.
            return result;
        }
    }
}
namespace VideoOS.IM.Server.WebApi.Controllers.webapi.v1
{
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.Http;
    using Newtonsoft.Json;
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentCall;
    using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentCall;
    using VideoOS.IM.Common.Service.Dal;
    using VideoOS.IM.Common.Service.Interfaces;
    using VideoOS.IdentityServer.Common;
    using VideoOS.IM.Server.WebApi.Filters;
    using VideoOS.IM.Server.Service.Annotations;
    using VideoOS.Utilities.Validation;
    using VideoOS.Utilities.Logging;

    /// <summary>
    /// Handles incident calls with the same read and write permission pattern as incidents, but
    /// none of its actions write audit entries.
    /// </summary>
    public class IncidentCallController : BaseController
    {
        public IncidentCallController() : base()
        {
        }

        public IncidentCallController(IDtoDAL dataAccessLayer) : base(dataAccessLayer)
        {
        }

        [CheckPermission("GENERIC_READ", "32979A29-2887-4FF5-B568-3876967F1730")]
        public async Task<DtoIncidentCallListResponse> GetAsync(string inPagingJson, CancellationToken cancellationToken)
        {
            DtoPaging inPaging = null;
            // Whitespace-only or missing paging JSON leaves paging null for the DAL.
            if (!string.IsNullOrWhiteSpace(inPagingJson))
            {
                inPaging = JsonConvert.DeserializeObject<DtoPaging>(inPagingJson);
            }

            return await DataAccessLayer.GetIncidentCallDAL().GetListAsync(inPaging, cancellationToken);
        }

        [CheckPermission("GENERIC_READ", "32979A29-2887-4FF5-B568-3876967F1730")]
        public async Task<DtoIncidentCallResponse> GetAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetIncidentCallDAL().GetAsync(id, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "32979A29-2887-4FF5-B568-3876967F1730")]
        public async Task<DtoIncidentCallResponse> PostAsync([FromBody] DtoIncidentCall value, CancellationToken cancellationToken)
        {
            // The body must be non-null before the create reaches the DAL.
            value.NullCheck(nameof(value));

            return await DataAccessLayer.GetIncidentCallDAL().CreateAsync(value, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "32979A29-2887-4FF5-B568-3876967F1730")]
        public async Task<DtoIncidentCallResponse> PutAsync(long id, [FromBody] DtoIncidentCall value, CancellationToken cancellationToken)
        {
            value.NullCheck(nameof(value));

            // The route id is copied into the body so the update always targets the addressed
            // record.
            if (value.Id != id) value.Id = id;

            return await DataAccessLayer.GetIncidentCallDAL().UpdateAsync(value, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "32979A29-2887-4FF5-B568-3876967F1730")]
        public async Task<DtoIncidentCallResponse> DeleteAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetIncidentCallDAL().DeleteAsync(id, cancellationToken);
        }
        
        [CheckPermission("GENERIC_WRITE", "32979A29-2887-4FF5-B568-3876967F1730")]
        public async Task<DtoIncidentCallListResponse> DeleteRangeAsync([FromUri, NotNull] long[] ids, CancellationToken cancellationToken)
        {
            // As in the other bulk deletes, the array must be non-null, and it may be empty.
            ids.NullCheck(nameof(ids));

            // Duplicate ids collapse into one entry in the set passed to the DAL.
            return await DataAccessLayer.GetIncidentCallDAL().DeleteRangeAsync(ids.ToHashSet(), cancellationToken);
        }
    }
}
