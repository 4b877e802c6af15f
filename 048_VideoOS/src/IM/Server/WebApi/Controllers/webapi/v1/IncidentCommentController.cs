/*
 * Handles incident comments over Web API: paged listing, reading one, creating, updating, deleting
 * one and deleting many. Each action forwards to the comment DAL from the base controller and
 * returns the DAL's response without inspecting it. Read actions are tagged GENERIC_READ and all
 * changing actions GENERIC_WRITE, against one GUID shared by the whole controller. Bodies and id
 * arrays go through NullCheck before the DAL is reached.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Newtonsoft.Json;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentComment;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentComment;
using VideoOS.IM.Common.Service.Interfaces;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.WebApi.Filters;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.WebApi.Controllers.webapi.v1
{
    public class IncidentCommentController : BaseController
    {
        public IncidentCommentController()
        {
        }

        public IncidentCommentController(IDtoDAL dataAccessLayer) : base(dataAccessLayer)
        {
        }

        [CheckPermission("GENERIC_READ", "567A4819-A38C-4E17-A982-45C780485C13")]
        public async Task<DtoIncidentEvidenceListResponse> GetAsync(string inPagingJson, CancellationToken cancellationToken)
        {
            DtoPaging paging = null;
            // With no usable query text paging stays null; otherwise the JSON is turned into
            // DtoPaging, and a malformed string throws before the DAL runs.
            if (!string.IsNullOrWhiteSpace(inPagingJson))
            {
                paging = JsonConvert.DeserializeObject<DtoPaging>(inPagingJson);
            }
            return await DataAccessLayer.GetIncidentCommentDAL().GetListAsync(paging, cancellationToken);
        }

        [CheckPermission("GENERIC_READ", "567A4819-A38C-4E17-A982-45C780485C13")]
        public async Task<DtoIncidentCommentResponse> GetAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetIncidentCommentDAL().GetAsync(id, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "567A4819-A38C-4E17-A982-45C780485C13")]
        public async Task<DtoIncidentCommentResponse> PostAsync([FromBody] DtoIncidentComment value, CancellationToken cancellationToken)
        {
            value.NullCheck();
            return await DataAccessLayer.GetIncidentCommentDAL().CreateAsync(value, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "567A4819-A38C-4E17-A982-45C780485C13")]
        public async Task<DtoIncidentCommentResponse> PutAsync(long id, [FromBody] DtoIncidentComment value, CancellationToken cancellationToken)
        {
            value.NullCheck();
            // The route id always wins over the body: for route 7 and a body Id of 3, the update
            // is sent with Id 7.
            if (value.Id != id)
            {
                value.Id = id;
            }
            return await DataAccessLayer.GetIncidentCommentDAL().UpdateAsync(value, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "567A4819-A38C-4E17-A982-45C780485C13")]
        public async Task<DtoIncidentCommentResponse> DeleteAsync(long id, CancellationToken cancellationToken)
        {
            // Only the route id is used here; no body is read.
            return await DataAccessLayer.GetIncidentCommentDAL().DeleteAsync(id, cancellationToken);
        }

        [CheckPermission("GENERIC_WRITE", "567A4819-A38C-4E17-A982-45C780485C13")]
        public async Task<DtoIncidentEvidenceListResponse> DeleteRangeAsync([NotNull] [FromUri] long[] ids, CancellationToken cancellationToken)
        {
            ids.NullCheck();
            // Turning the array into a set drops repeated ids, so an array of 4, 4, 9 reaches the
            // DAL as the set {4, 9}.
            return await DataAccessLayer.GetIncidentCommentDAL().DeleteRangeAsync(ids.ToHashSet(), cancellationToken);
        }
    }
}
