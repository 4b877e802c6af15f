/*
 * Provides Web API access to incident sequences with the same actions as the comment controller:
 * paged list, read by id, create, update, delete and bulk delete. Actions obtain the sequence DAL
 * through the base controller's DataAccessLayer on each call and return its response unchanged.
 * GENERIC_READ guards the two reads and GENERIC_WRITE the four changing actions, each tagged with
 * the same GUID. Incoming bodies and id arrays pass NullCheck before any DAL call.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Newtonsoft.Json;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentSequence;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentSequence;
using VideoOS.IM.Common.Service.Interfaces;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.WebApi.Filters;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.WebApi.Controllers.webapi.v1
{
    public class IncidentSequenceController : BaseController
    {
        public IncidentSequenceController()
        {
        }

        public IncidentSequenceController(IDtoDAL dataAccessLayer) : base(dataAccessLayer)
        {
        }

        [CheckPermission("GENERIC_READ", "77F8F2A9-9DE8-4048-8D63-26BF44DCCED1")]
        public async Task<DtoIncidentSequenceListResponse> GetAsync(string inPagingJson, CancellationToken cancellationToken)
        {
            DtoPaging paging = null;
            // Only non-blank query text is deserialized; otherwise the DAL receives null paging.
            // Json.NET throws on malformed input, so no DAL call happens then.
            if (!string.IsNullOrWhiteSpace(inPagingJson))
            {
                paging = JsonConvert.DeserializeObject<DtoPaging>(inPagingJson);
            }
            return await DataAccessLayer.GetIncidentSequenceDAL().GetListAsync(paging, cancellationToken);
        }

        [CheckPermission("GENERIC_READ", "77F8F2A9-9DE8-4048-8D63-26BF44DCCED1")]
        public async Task<DtoIncidentSequenceResponse> GetAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetIncidentSequenceDAL().GetAsync(id, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "77F8F2A9-9DE8-4048-8D63-26BF44DCCED1")]
        public async Task<DtoIncidentSequenceResponse> PostAsync([FromBody] DtoIncidentSequence value, CancellationToken cancellationToken)
        {
            value.NullCheck();
            return await DataAccessLayer.GetIncidentSequenceDAL().CreateAsync(value, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "77F8F2A9-9DE8-4048-8D63-26BF44DCCED1")]
        public async Task<DtoIncidentSequenceResponse> PutAsync(long id, [FromBody] DtoIncidentSequence value, CancellationToken cancellationToken)
        {
            value.NullCheck();
            // Body and route ids may disagree; the route id is copied in, so route 12 with body Id
            // 0 updates sequence 12.
            if (value.Id != id)
            {
                value.Id = id;
            }
            return await DataAccessLayer.GetIncidentSequenceDAL().UpdateAsync(value, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "77F8F2A9-9DE8-4048-8D63-26BF44DCCED1")]
        public async Task<DtoIncidentSequenceResponse> DeleteAsync(long id, CancellationToken cancellationToken)
        {
            // Only the route id is used here; no body is read.
            return await DataAccessLayer.GetIncidentSequenceDAL().DeleteAsync(id, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "77F8F2A9-9DE8-4048-8D63-26BF44DCCED1")]
        public async Task<DtoIncidentSequenceListResponse> DeleteRangeAsync([NotNull] [FromUri] long[] ids, CancellationToken cancellationToken)
        {
            ids.NullCheck();
            // Duplicates vanish in the set: ids 5, 5, 8 are deleted as {5, 8}, and the result
            // comes back as a list response.
            return await DataAccessLayer.GetIncidentSequenceDAL().DeleteRangeAsync(ids.ToHashSet(), cancellationToken);
        }
    }
}
