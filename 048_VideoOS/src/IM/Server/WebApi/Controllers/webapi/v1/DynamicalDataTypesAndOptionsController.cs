/*
 * Serves Web API endpoints that list, read, create, update and delete dynamical data types and
 * options, handing all storage work to the DAL returned by
 * DataAccessLayer.GetDynamicalDataTypesAndOptionsDAL(). Each action has a CheckPermission
 * attribute: the two reads ask for GENERIC_READ and the four writes ask for GENERIC_WRITE. A write
 * that succeeds and returns a value is then recorded in the audit log. The message id for that
 * entry comes from the static MessageIds table, keyed by the action name and the item's scope
 * string. The DAL response is returned to the caller unchanged, whether or not it succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Newtonsoft.Json;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.DynamicalDataTypesAndOptions;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.DynamicalDataTypesAndOptions;
using VideoOS.IM.Common.Service.Interfaces;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.WebApi.Filters;
using VideoOS.Utilities.Validation;
using VideoOS.IM.Common.GlobalDefinitions.UserAccessManagement;
using VideoOS.IM.Server.Logger.AuditLog;

namespace VideoOS.IM.Server.WebApi.Controllers.webapi.v1
{
    public class DynamicalDataTypesAndOptionsController : BaseController
    {
        public DynamicalDataTypesAndOptionsController() : base()
        {
        }

        /// <summary>
        /// Passes the given data access layer to the base controller, where every action reaches it
        /// through DataAccessLayer.
        /// </summary>
        public DynamicalDataTypesAndOptionsController(IDtoDAL dataAccessLayer) : base(dataAccessLayer)
        {
        }

        /// <summary>
        /// The reads here need GENERIC_READ. The writes below need GENERIC_WRITE, and all six
        /// actions pass the same second argument.
        /// </summary>
        [CheckPermission("GENERIC_READ", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoDynamicalDataTypesAndOptionsListResponse> GetAsync(string inPagingJson, CancellationToken cancellationToken)
        {
            // A blank or whitespace-only paging string leaves inPaging null, and the null is
            // passed on to GetListAsync as is.
            DtoPaging inPaging = null;
            if (!string.IsNullOrWhiteSpace(inPagingJson))
            {
                // Json.NET throws on malformed JSON, so bad paging input fails the request before
                // the DAL is called.
                inPaging = JsonConvert.DeserializeObject<DtoPaging>(inPagingJson);
            }

            return await DataAccessLayer.GetDynamicalDataTypesAndOptionsDAL().GetListAsync(inPaging, cancellationToken);

        }

        /// <summary>
        /// Unlike the other actions, this one takes no CancellationToken and passes none to the
        /// DAL.
        /// </summary>
        [CheckPermission("GENERIC_READ", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoDynamicalDataTypesAndOptionsResponse> GetAsync(long id)
        {
            return await DataAccessLayer.GetDynamicalDataTypesAndOptionsDAL().GetAsync(id);
        }
        
        [CheckPermission("GENERIC_WRITE", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoDynamicalDataTypesAndOptionsResponse> PostAsync([FromBody]DtoDynamicalDataTypesAndOptions value, CancellationToken cancellationToken)
        {
            value.NullCheck();
            var response = await DataAccessLayer.GetDynamicalDataTypesAndOptionsDAL().CreateAsync(value, cancellationToken);
            // The audit entry is written only when the DAL reports success and returns a value. A
            // failed or empty response is returned without an entry.
            if (response != null && response.Success && response.Value != null)
			{
                // The key pairs this action's name with the item's scope. For example, a created
                // item whose scope is IncidentDetails_Status maps to StatusCreated. A scope
                // missing from MessageIds makes the dictionary indexer throw KeyNotFoundException,
                // and that happens after CreateAsync has already returned.
                await WriteAuditLogEntryAsync(MessageIds[(nameof(DynamicalDataTypesAndOptionsController.PostAsync), response.Value.PropertyScopeStr)], response.Value.Id.ToString());
			}
            return response;
        }
        
        [CheckPermission("GENERIC_WRITE", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoDynamicalDataTypesAndOptionsResponse> PutAsync(long id, [FromBody]DtoDynamicalDataTypesAndOptions value, CancellationToken cancellationToken)
        {
            value.NullCheck();
            // The id from the route wins over the id in the body. For example, PUT with id 5 and a
            // body Id of 7 sends an update for 5.
            if (value.Id != id)
            {
                value.Id = id;
            }
            
            var response = await DataAccessLayer.GetDynamicalDataTypesAndOptionsDAL().UpdateAsync(value, cancellationToken);
			if (response != null && response.Success && response.Value != null)
			{
                // The lookup uses the PutAsync name, so it selects the Modified message id for the
                // item's scope.
                await WriteAuditLogEntryAsync(MessageIds[(nameof(DynamicalDataTypesAndOptionsController.PutAsync), response.Value.PropertyScopeStr)], response.Value.Id.ToString());
			}
            return response;
        }
        
        [CheckPermission("GENERIC_WRITE", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoDynamicalDataTypesAndOptionsResponse> DeleteAsync(long id, CancellationToken cancellationToken)
        {
            // The audit entry uses the item returned by the DAL, so its scope and Id come from the
            // deleted record, not from the request.
            var response = await DataAccessLayer.GetDynamicalDataTypesAndOptionsDAL().DeleteAsync(id, cancellationToken);
            if (response != null && response.Success && response.Value != null)
			{
                await WriteAuditLogEntryAsync(MessageIds[(nameof(DynamicalDataTypesAndOptionsController.DeleteAsync), response.Value.PropertyScopeStr)], response.Value.Id.ToString());
			}
            return response;
        }
        
        [CheckPermission("GENERIC_WRITE", "77FA1106-FA1D-4C52-A945-B6F87F89DEEC")]
        public async Task<DtoDynamicalDataTypesAndOptionsListResponse> DeleteRangeAsync([NotNull, FromUri]long[] ids, CancellationToken cancellationToken)
        {
            // The ids are read from the query string because of FromUri.
            ids.NullCheck();
			// ToHashSet removes repeated ids before the DAL sees them. For example, [3, 3, 4]
			// becomes {3, 4}.
			var response = await DataAccessLayer.GetDynamicalDataTypesAndOptionsDAL().DeleteRangeAsync(ids.ToHashSet(), cancellationToken);
			if (response != null && response.Success && response.Value != null)
			{
                foreach (var entry in response.Value)
                {
                    // One audit entry is written per returned entry, awaited one after another.
                    // The DeleteAsync name is used deliberately, so a bulk delete logs the same
                    // message ids as a single delete.
                    await WriteAuditLogEntryAsync(MessageIds[(nameof(DynamicalDataTypesAndOptionsController.DeleteAsync), entry.PropertyScopeStr)], entry.Id.ToString());
                }
			}
			return response;
        }

        /// <summary>
        /// There are 21 entries: 7 scopes times 3 actions. Keys are built with nameof, so renaming
        /// an action still keeps its keys matched to the lookups above. All five category scopes
        /// share the same Category message ids, so audit entries for them carry the same message id
        /// and differ only in the Id written beside it.
        /// </summary>
        private static readonly IDictionary<(string, string), Guid> MessageIds = new Dictionary<(string, string), Guid>
        {
            // IncidentDetail_Type
            { (nameof(PostAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Type), AuditLogMessageIds.TypeCreated },
            { (nameof(PutAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Type), AuditLogMessageIds.TypeModified },
            { (nameof(DeleteAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Type), AuditLogMessageIds.TypeDeleted },

            // IncidentDetail_Status
            { (nameof(PostAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Status), AuditLogMessageIds.StatusCreated },
            { (nameof(PutAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Status), AuditLogMessageIds.StatusModified },
            { (nameof(DeleteAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Status), AuditLogMessageIds.StatusDeleted },

            // IncidentDetail_Category1
            { (nameof(PostAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category1), AuditLogMessageIds.CategoryCreated },
            { (nameof(PutAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category1), AuditLogMessageIds.CategoryModified },
            { (nameof(DeleteAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category1), AuditLogMessageIds.CategoryDeleted },

            // IncidentDetail_Category2
            { (nameof(PostAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category2), AuditLogMessageIds.CategoryCreated },
            { (nameof(PutAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category2), AuditLogMessageIds.CategoryModified },
            { (nameof(DeleteAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category2), AuditLogMessageIds.CategoryDeleted },

            // IncidentDetail_Category3
            { (nameof(PostAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category3), AuditLogMessageIds.CategoryCreated },
            { (nameof(PutAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category3), AuditLogMessageIds.CategoryModified },
            { (nameof(DeleteAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category3), AuditLogMessageIds.CategoryDeleted },

            // IncidentDetail_Category4
            { (nameof(PostAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category4), AuditLogMessageIds.CategoryCreated },
            { (nameof(PutAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category4), AuditLogMessageIds.CategoryModified },
            { (nameof(DeleteAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category4), AuditLogMessageIds.CategoryDeleted },

            // IncidentDetail_Category5
            { (nameof(PostAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category5), AuditLogMessageIds.CategoryCreated },
            { (nameof(PutAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category5), AuditLogMessageIds.CategoryModified },
            { (nameof(DeleteAsync), DynamicalTypesAndOptionsScopeStrings.IncidentDetails_Category5), AuditLogMessageIds.CategoryDeleted }
        };
    }
}
