using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.DynamicalDataTypesAndOptions;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.DynamicalDataTypesAndOptions;
using VideoOS.IM.Common.Service.Interfaces.DynamicalDataTypesAndOptions;
using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
using VideoOS.IM.Server.Repository.Interfaces;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.Service.DALImplementation.Common;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Service.DALImplementation.DynamicalDataTypesAndOptions
{
	public sealed class DtoDynamicalDataTypesAndOptionsDAL : DtoObjectBaseDAL, IDtoDynamicalDataTypesAndOptionsDAL
	{
		public DtoDynamicalDataTypesAndOptionsDAL(IRepositoryDAL inDbService) : base(inDbService)
		{
		}

		public DtoDynamicalDataTypesAndOptionsResponse Create(DtoDynamicalDataTypesAndOptions inObject) =>
			CreateAsync(inObject).GetAwaiter().GetResult();

		public async Task<DtoDynamicalDataTypesAndOptionsResponse> CreateAsync(DtoDynamicalDataTypesAndOptions inObject, CancellationToken cancellationToken = default)
		{
			var toRet = new DtoDynamicalDataTypesAndOptionsResponse();

			// The converted database object is kept in a variable because its Id is read back from
			// it after a successful save.
			var dbObject = MyMapper.Convert(inObject);
			var create = await _dbService.GetDynamicalDataTypesAndOptionsDAL().CreateAsync(dbObject, cancellationToken).ConfigureAwait(false);
			toRet = MyMapper.Convert(create);
			// If the repository create fails, nothing is saved and the mapped create response is
			// returned unchanged.
			if (create.Success)
			{
				var save = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
				// A failed save keeps the mapped value but sets Success to false and copies the
				// save's message fields over the create's.
				if (!save.Success)
				{
					toRet.Success = false;
					toRet.Message = save.Message;
					toRet.MessageDescription = save.MessageDescription;
				}
				else if (toRet?.Value != null)
				{
					// The database object is refreshed after the save, and its Id is then copied
					// into the returned value. This step runs only when the mapped response has a
					// value.
					await _dbService.UpdateObjectPropertiesFromDbAsync(dbObject, cancellationToken).ConfigureAwait(false);
					toRet.Value.Id = dbObject.Id;
				}
			}

			return toRet;
		}

		public DtoDynamicalDataTypesAndOptionsResponse Delete(long inObjectId) => DeleteAsync(inObjectId).GetAwaiter().GetResult();

		public async Task<DtoDynamicalDataTypesAndOptionsResponse> DeleteAsync(long inObjectId, CancellationToken cancellationToken = default)
		{
			var toRet = new DtoDynamicalDataTypesAndOptionsResponse();

			// The existence check runs before the delete, so an unknown id raises an exception
			// here instead of reaching the repository delete.
			var exists = await _dbService.GetDynamicalDataTypesAndOptionsDAL().ObjectExistAsync(inObjectId, cancellationToken).ConfigureAwait(false);
			if (exists)
			{
				var delete = await _dbService.GetDynamicalDataTypesAndOptionsDAL().DeleteAsync(inObjectId, cancellationToken).ConfigureAwait(false);
				toRet = MyMapper.Convert(delete);
				if (delete.Success)
				{
					var save = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
					if (!save.Success)
					{
						toRet.Success = false;
						toRet.Message = save.Message;
						toRet.MessageDescription = save.MessageDescription;
					}
				}
			}
			else
			{
				// A missing id is reported by throwing, not by a failed response, so callers must
				// handle ArgumentException.
				throw new ArgumentException($"The provided id {inObjectId} does not exist in database", nameof(inObjectId));
			}

			return toRet;
		}

		public async Task<DtoDynamicalDataTypesAndOptionsListResponse> DeleteRangeAsync([NotNull] HashSet<long> inObjectIds, CancellationToken cancellationToken = default)
		{
			// The HashSet keeps duplicate ids from reaching the repository, and an empty set is
			// rejected before any database call.
			inObjectIds.NullCheck();

			if (!inObjectIds.Any())
			{
				throw new ArgumentException("Ids should have been provided.", nameof(inObjectIds));
			}

			// Unlike DeleteAsync, the ids are not checked for existence here. The whole set goes
			// to the repository in one call, followed by one save.
			var resp = await _dbService.GetDynamicalDataTypesAndOptionsDAL().DeleteRangeAsync(inObjectIds, cancellationToken).ConfigureAwait(false);
			var toRet = MyMapper.Convert(resp);
			if (resp.Success)
			{
				var save = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
				if (!save.Success)
				{
					toRet.Success = false;
					toRet.Message = save.Message;
					toRet.MessageDescription = save.MessageDescription;
				}
			}

			return toRet;
		}

		public DtoDynamicalDataTypesAndOptionsResponse Get(long inId) => GetAsync(inId).GetAwaiter().GetResult();

		public async Task<DtoDynamicalDataTypesAndOptionsResponse> GetAsync(long inId, CancellationToken cancellationToken = default)
		{
			var toRet = new DtoDynamicalDataTypesAndOptionsResponse();

			var response = await _dbService.GetDynamicalDataTypesAndOptionsDAL().GetAsync(inId, cancellationToken).ConfigureAwait(false);
			// Reads never call SaveChangesAsync. The repository response, success or not, is only
			// mapped to its DTO form.
			return MyMapper.Convert(response);
		}

		public DtoDynamicalDataTypesAndOptionsListResponse GetList(DtoPaging inPaging = null) => GetListAsync(inPaging).GetAwaiter().GetResult();

		public async Task<DtoDynamicalDataTypesAndOptionsListResponse> GetListAsync(DtoPaging inPaging = null, CancellationToken cancellationToken = default)
		{
			var toRet = new DtoDynamicalDataTypesAndOptionsListResponse();

			// inPaging defaults to null and is passed to the mapper as it is, so the mapper
			// decides what a null paging request becomes.
			var paging = MyMapper.Convert(inPaging);
			var response = await _dbService.GetDynamicalDataTypesAndOptionsDAL().GetListAsync(paging, cancellationToken).ConfigureAwait(false);
			return MyMapper.Convert(response);
		}

		public DtoDynamicalDataTypesAndOptionsResponse Update(DtoDynamicalDataTypesAndOptions inObject) => UpdateAsync(inObject).GetAwaiter().GetResult();

		public async Task<DtoDynamicalDataTypesAndOptionsResponse> UpdateAsync(DtoDynamicalDataTypesAndOptions inObject, CancellationToken cancellationToken = default)
		{
			var toRet = new DtoDynamicalDataTypesAndOptionsResponse();

			// A null inObject looks up id 0. For example, Update(null) queries GetAsync(0), fails
			// the check below because inObject is null, and throws naming inObject with id 0.
			var exist = await _dbService.GetDynamicalDataTypesAndOptionsDAL().GetAsync(inObject?.Id ?? 0, cancellationToken).ConfigureAwait(false);
			if (inObject != null && exist?.Value != null)
			{
				// The creator fields are taken from the stored record, so an update can never
				// change who created the entry. They are written onto the caller's own inObject.
				inObject.CreatedUserId = exist.Value.CreatedUserId;
				inObject.CreatedUserName = exist.Value.CreatedUserName;
				var dbObj = MyMapper.Convert(inObject);
				var update = await _dbService.GetDynamicalDataTypesAndOptionsDAL().UpdateAsync(dbObj, cancellationToken).ConfigureAwait(false);
				toRet = MyMapper.Convert(update);
				// As in create and delete, the save runs only after a successful repository
				// update, and a failed save overwrites Success and the messages.
				if (update.Success)
				{
					var save = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
					if (!save.Success)
					{
						toRet.Success = false;
						toRet.Message = save.Message;
						toRet.MessageDescription = save.MessageDescription;
					}
				}
			}
			else
			{
				throw new ArgumentException($"The provided id {inObject?.Id??0} does not exist in database", nameof(inObject));
			}

			return toRet;
		}
	}
}
