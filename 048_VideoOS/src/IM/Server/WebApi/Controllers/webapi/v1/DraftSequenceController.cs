using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Newtonsoft.Json;
using VideoOS.IM.Common.Dto.DtoModels.Exceptions;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.DraftSequence;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.DraftSequence;
using VideoOS.IM.Common.Service.Interfaces;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.WebApi.Filters;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.WebApi.Controllers.webapi.v1
{
    /// <summary> 
    /// Controller for the DraftSequence model.
    /// </summary> 
    public class DraftSequenceController : BaseController
    {
        /// <summary> 
        /// Constructor. 
        /// </summary> 
        public DraftSequenceController()
        {
        }

        /// <summary> 
        /// Constructor with Data Access Layer. 
        /// </summary> 
        public DraftSequenceController(IDtoDAL dataAccessLayer) : base(dataAccessLayer)
        {
        }

        /// <summary> 
        /// Get all the Draft Sequence entries available. 
        /// </summary> 
        /// <param name="inPagingJson">Contains data for paging, a json object string. If empty or null - all Draft Sequence available are returned.</param> 
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param> 
        /// <returns> 
        /// Returns a <see cref="DtoDraftSequenceListResponse"/> object.
        /// </returns>
        [CheckPermission("GENERIC_READ", "76DE2B27-DE9C-4F46-865A-E7445D47E70E")]
        public async Task<DtoDraftSequenceListResponse> GetAsync(string inPagingJson, CancellationToken cancellationToken)
        {
            // Null paging means the whole list is returned.
            DtoPaging dtoPagingJson = null;

            // Both an empty string and whitespace count as no paging.
            if (!string.IsNullOrWhiteSpace(inPagingJson))
            {
                // Malformed JSON throws here, before the data layer is reached.
                dtoPagingJson = JsonConvert.DeserializeObject<DtoPaging>(inPagingJson);
            }

            return await DataAccessLayer.GetDraftSequenceDAL().GetListAsync(dtoPagingJson, cancellationToken);
        }

        /// <summary> 
        /// Get the Draft Sequence entry identified by the paramater id. 
        /// </summary> 
        /// <param name="id">DraftSequenceId of the to get.</param> 
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param> 
        /// <returns> 
        /// Returns a <see cref="DtoDraftSequenceResponse"/> object.
        /// </returns>
        [CheckPermission("GENERIC_READ", "76DE2B27-DE9C-4F46-865A-E7445D47E70E")]
        public async Task<DtoDraftSequenceResponse> GetAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetDraftSequenceDAL().GetAsync(id, cancellationToken);
        }
    
        /// <summary> 
        /// Creates a new Draft Sequence. 
        /// </summary> 
        /// <param name="value">The new Draft Sequence to be created.</param> 
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param> 
        /// <returns> 
        /// Returns a <see cref="DtoDraftSequenceResponse"/> object.
        /// </returns>
        [CheckPermission("GENERIC_WRITE", "76DE2B27-DE9C-4F46-865A-E7445D47E70E")]
        public async Task<DtoDraftSequenceResponse> PostAsync([FromBody]DtoDraftSequence value, CancellationToken cancellationToken)
        {
            // A missing or unparseable body arrives as null and is rejected here.
            value.NullCheck();

            return await DataAccessLayer.GetDraftSequenceDAL().CreateAsync(value, cancellationToken);
        }

        /// <summary> 
        /// Updates an existing Draft Sequence. 
        /// </summary> 
        /// <param name="id">The Id of the Draft Sequence to update.</param> 
        /// <param name="value">Object containing the updated Draft Sequence.</param> 
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param> 
        /// <returns> 
        /// Returns a <see cref="DtoDraftSequenceResponse"/> object.
        /// </returns>
        [CheckPermission("GENERIC_WRITE", "76DE2B27-DE9C-4F46-865A-E7445D47E70E")]
        public async Task<DtoDraftSequenceResponse> PutAsync(long id, [FromBody]DtoDraftSequence value, CancellationToken cancellationToken)
        {
            value.NullCheck();

            // The id in the route wins over the id in the body. For example, PUT .../7 with body
            // Id 9 updates entry 7.
            if (value.Id != id)
            {
                value.Id = id;
            }

            return await DataAccessLayer.GetDraftSequenceDAL().UpdateAsync(value, cancellationToken);
        }

        /// <summary> 
        /// Deletes a Draft Sequence. 
        /// </summary> 
        /// <param name="id">The Id of the Draft Sequence to delete.</param> 
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param> 
        /// <returns> 
        /// Returns a <see cref="DtoDraftSequenceResponse"/> object.
        /// </returns>
        [CheckPermission("GENERIC_WRITE", "76DE2B27-DE9C-4F46-865A-E7445D47E70E")]
        public async Task<DtoDraftSequenceResponse> DeleteAsync(long id, CancellationToken cancellationToken)
        {
            return await DataAccessLayer.GetDraftSequenceDAL().DeleteAsync(id, cancellationToken);
        }

        /// <summary> 
        /// Deletes a Draft Sequence every element identified by the Id's in the parameter. 
        /// </summary> 
        /// <param name="ids">Ids of the DraftSequence that should be deleted.</param> 
        /// <param name="cancellationToken">Allows for canceling of the async task at any time.</param> 
        /// <returns> 
        /// Returns a <see cref="DtoDraftSequenceListResponse"/> object that represents the DraftSequence that was deleted.
        /// </returns>
        [CheckPermission("GENERIC_WRITE", "76DE2B27-DE9C-4F46-865A-E7445D47E70E")]
        public async Task<DtoDraftSequenceListResponse> DeleteRangeAsync([NotNull][FromUri]long[] ids, CancellationToken cancellationToken)
        {
            // A request without ids is rejected before anything is deleted.
            ids.NullCheck();
        
            // Duplicates are removed before deletion, e.g. ids [3, 3, 5] become {3, 5}, so each
            // entry is deleted at most once.
            return await DataAccessLayer.GetDraftSequenceDAL().DeleteRangeAsync(ids.ToHashSet(), cancellationToken);
        }
    }
}
