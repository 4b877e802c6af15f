using VideoOS.IM.Server.Repository.Interfaces.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common.Filtering;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Validations;
using System.Data.Entity;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Validations.Helpers;
using VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common
{
    /// <summary>
    /// Repository Entity object base data access layer, implementing base database operations on one database object as IRepositoryObjectBaseDAL.
    /// </summary>
    /// <typeparam name="Tdb"></typeparam>
    public class
        RepositoryEntityObjectBaseDAL<Tdb> : IRepositoryObjectBaseDAL<long, Tdb>
        where Tdb : ARepoBaseEntity
    {
        #region repository implementation

        /// <summary>
        /// Additional Query on Queriable which will be applied as final on queriable list when getting list of objects. Usefull when special output queriable containd anonimus objects or object will not be the same as database input.
        /// </summary>
        public Func<IQueryable<Tdb>, IQueryable<Tdb>> AdditionalQueryOnQueriable { get; set; }

        /// <summary>
        /// Repository Entity object base data access layer constructor, implementing base database operations on one database object as IRepositoryObjectBaseDAL.
        /// </summary>
        /// <param name="inDb"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public RepositoryEntityObjectBaseDAL(IncidentManagerContext inDb)
        {
            // Every operation goes through this context, so a missing context is rejected at
            // construction rather than on first use.
            if(inDb == null)
                throw new ArgumentNullException(nameof(inDb), "Error creating implementation of Entity framework Repository Data Access Layer. Database context not exist.");

            db = inDb;
        }

        /// <summary>
        /// Entity context.
        /// </summary>
        public IncidentManagerContext db { get; set; }

        /// <summary>
        /// Create single entity object in database asynchronously.
        /// </summary>
        /// <param name="inObject"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Task with Repository response object containing information about operation status and object itself.</returns>
        public virtual Task<RepositoryResponseBase<Tdb>> CreateAsync(Tdb inObject, CancellationToken cancellationToken)
        {
            RepositoryResponseBase<Tdb> toRet = new RepositoryResponseBase<Tdb>();
            try
            {
                List<ValidationResult> validationList = new List<ValidationResult>();
                var valid = GenericValidator.Validate(inObject, validationList);

                // Creation only adds the object to the context; nothing is written until the
                // caller saves the context, so Success here means the object was queued, not
                // stored.
                if (valid)
                {
                    var typeObj = inObject.GetType();
                    db.Set<Tdb>().Add(inObject);

                    toRet.Success = true;
                    toRet.Value = inObject;
                }
                else
                {
                    toRet.Success = false;
                    toRet.Message = "Not all properties are correct.";
                    toRet.MessageDescription = ValidationResultConverter.GetMessageDescription(validationList);
                    toRet.Value = inObject;
                }
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError($"Error happened while creating {typeof(Tdb)}: {ex}");

                toRet.Success = false;
                toRet.Message = ex.Message;
                toRet.MessageDescription = $"Detail error: {ex}";
                toRet.Value = inObject;
            }

            // Work here is synchronous, so a completed task is returned and the cancellation token
            // is never observed.
            return Task.FromResult<RepositoryResponseBase<Tdb>>(toRet);
        }

        /// <summary>
        /// Delete single entity object in database asynchronously.
        /// </summary>
        /// <param name="inObject"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Task with Repository response object containing information about operation status and object itself.</returns>
        public virtual async Task<RepositoryResponseBase<Tdb>> DeleteAsync(Tdb inObject, CancellationToken cancellationToken)
        {
            // A null object is mapped to id 0, which then goes through the normal not-found path
            // and yields a failed response instead of a null reference exception.
            return await DeleteAsync(inObject?.Id ?? 0, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Delete single entity object in database asynchronouslyby id.
        /// </summary>
        /// <param name="inId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Task with Repository response object containing information about operation status and object itself.</returns>
        public virtual async Task<RepositoryResponseBase<Tdb>> DeleteAsync(long inId, CancellationToken cancellationToken)
        {
            RepositoryResponseBase<Tdb> toRet = new RepositoryResponseBase<Tdb>();
            Tdb dbObj = default;

            try
            {
                // FindAsync returns an already tracked instance from the context when there is
                // one, so an object added but not yet saved can also be found and removed.
                dbObj = await db.Set<Tdb>().FindAsync(cancellationToken, inId).ConfigureAwait(false);

                // A missing row is raised as an exception so it follows the same logging and
                // failure response path as database errors.
                if (dbObj == null)
                    throw new ObjectNotFoundException($"Delete object error. Object with id: {inId}, not found in database.");

                // Removal is only marked in the context and takes effect when the caller saves it.
                db.Set<Tdb>().Remove(dbObj);

                toRet.Success = true;
                toRet.Value = dbObj;
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError($"Error happened while deleting {typeof(Tdb)}: {ex}");

                toRet.Success = false;
                toRet.Message = ex.Message;
                toRet.MessageDescription = $"Detail error: {ex}";
                toRet.Value = dbObj;
            }

            return toRet;
        }

        /// <summary>
        /// Delete multiple entity objects in database in one operation.
        /// </summary>
        /// <param name="inIds"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Task with Repository response object containing information about operation status and object itself.</returns>
        public async Task<RepositoryResponseBase<IEnumerable<Tdb>>> DeleteRangeAsync(HashSet<long> inIds, CancellationToken cancellationToken)
        {
            RepositoryResponseBase<IEnumerable<Tdb>> toRet = new RepositoryResponseBase<IEnumerable<Tdb>>();
            IEnumerable<Tdb> dbObj = Enumerable.Empty<Tdb>();

            try
            {
                // Ids that are not in the database are silently ignored, so Success is true even
                // when fewer objects than requested are removed, and an empty set removes nothing.
                dbObj = await db.Set<Tdb>().Where(x => inIds.Contains(x.Id)).ToListAsync(cancellationToken);
                db.Set<Tdb>().RemoveRange(dbObj);

                toRet.Success = true;
                toRet.Value = dbObj;
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError($"Error happened while deleting {typeof(Tdb)}: {ex}");

                toRet.Success = false;
                toRet.Message = ex.Message;
                toRet.MessageDescription = $"Detail error: {ex}";
                toRet.Value = dbObj;
            }

            return toRet;
        }

        /// <summary>
        /// Get single entity object from database asynchronously by id.
        /// </summary>
        /// <param name="inId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Task with Repository response object containing information about operation status and object itself.</returns>
        public virtual async Task<RepositoryResponseBase<Tdb>> GetAsync(long inId, CancellationToken cancellationToken)
        {
            RepositoryResponseBase<Tdb> toRet = new RepositoryResponseBase<Tdb>();
            Tdb dbObj = default;

            try
            {
                // Lookup goes through FindAsync, so a tracked object in the context is returned
                // without a database query.
                dbObj = await db.Set<Tdb>().FindAsync(cancellationToken, inId).ConfigureAwait(false);

                if (dbObj == null)
                    throw new ObjectNotFoundException($"Object with id: {inId}, not found in database.");

                // Related data is loaded only after the object is known to exist.
                RepositoryCommonHelperFunctions.CustomGetInclude(dbObj, db);

                toRet.Success = true;
                toRet.Value = dbObj;
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError($"Error happened while retrieving {typeof(Tdb)}: {ex}");

                toRet.Success = false;
                toRet.Message = ex.Message;
                toRet.MessageDescription = $"Detail error: {ex}";
                toRet.Value = dbObj;
            }

            return toRet;
        }

        /// <summary>
        /// Get paged list of all entity objects from database asynchronously, filtering them by defined RepositoryFilter list.
        /// </summary>
        /// <param name="inRepoPaging"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Task with Repository response object containing information about operation status and paged list of objects.</returns>
        public virtual async Task<RepositoryResponseBase<IEnumerable<Tdb>>> GetListAsync(
            RepositoryPaging inRepoPaging, CancellationToken cancellationToken)
        {
            RepositoryResponseBase<IEnumerable<Tdb>> toRet = new RepositoryResponseBase<IEnumerable<Tdb>>();
            List<Tdb> currentPageList = null;

            try
            {
                if (inRepoPaging == null)
                    inRepoPaging = new RepositoryPaging();

                //it is important to be sure that id filter is present if Take and skip is defined
                if (inRepoPaging.RepositoryFilters == null || inRepoPaging.RepositoryFilters.Count == 0 || !inRepoPaging.RepositoryFilters.Any(o => o.ApplySort == true))
                {
                    if (inRepoPaging.RepositoryFilters == null)
                        inRepoPaging.RepositoryFilters = new List<VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Filters.RepositoryFilter>();

                    inRepoPaging.RepositoryFilters.Add(new RepositoryModel.RepoRequestObjectModels.Filters.RepositoryFilter()
                    {
                        PropName = "Id",
                        ApplySort = true,
                        SortType = IM.Common.GlobalDefinitions.Enums.Sorting.ESortTypes.ASC
                    });
                }

                var entityQueryable = db.Set<Tdb>().AsQueryable();

                // fill queriable with AdditionalQueryOnQueriable, if set. This queriable type must be same as output
                if (AdditionalQueryOnQueriable != null)
                {
                    entityQueryable = AdditionalQueryOnQueriable.Invoke(entityQueryable);
                }

                //start looping through present filter chain and attach everything on entityQueriable
                foreach (var filter in inRepoPaging.RepositoryFilters)
                {
                    // Null entries in the filter list are skipped rather than failing the whole
                    // request.
                    if (filter != null)
                    {
                        entityQueryable =
                            RepositoryFilteringManager<Tdb>.ApplyGlobalGeneralPropertyFilter(ref entityQueryable,
                                filter);
                    }
                }

                // The total is counted after all filters run, so TotalCount and TotalPages
                // describe the filtered set; Skip and Take come later so the count is never
                // limited to one page.
                inRepoPaging.TotalCount = await entityQueryable.CountAsync(cancellationToken).ConfigureAwait(false);

                // A CountPerPage of zero is replaced by the global size before it is used as a
                // divisor and as Take, so it never divides by zero; the replaced value is also
                // returned in PagingObject.
                if (inRepoPaging.CountPerPage == 0)
                    inRepoPaging.CountPerPage = RepositoryPaging.GlobalPageCountSize;

                // Division is done in decimal so the last partial page is counted, for example 45
                // items at 20 per page gives 2.25, rounded up to 3 pages; zero items gives 0
                // pages.
                inRepoPaging.TotalPages =
                    (int)Math.Ceiling(
                        (decimal)inRepoPaging.TotalCount / (decimal)inRepoPaging.CountPerPage);

                // Page numbers are 1-based; page 0 or a negative page is treated as the first
                // page, so page 3 at 20 per page skips 40 rows.
                var pageToProceed = inRepoPaging.Page - 1;
                if(pageToProceed < 0)
                    pageToProceed = 0;

                currentPageList = await entityQueryable
                                .Skip(pageToProceed * inRepoPaging.CountPerPage).Take(inRepoPaging.CountPerPage).ToListAsync(cancellationToken).ConfigureAwait(false);

                if (currentPageList == null)
                    throw new InvalidOperationException("Error paging object in database.");

                // Related data is loaded only for the current page, after paging, so the extra
                // loading is limited to CountPerPage rows.
                RepositoryCommonHelperFunctions.CustomGetInclude(currentPageList.Cast<ARepoBaseEntity>().ToList(), db);

                toRet.Success = true;
                toRet.PagingObject = inRepoPaging;
                toRet.Value = currentPageList;
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError($"Error happened while retrieving list of {typeof(Tdb)}: {ex}");

                toRet.Success = false;
                toRet.Message = ex.Message;
                toRet.MessageDescription = $"Detail error: {ex}";
                toRet.Value = currentPageList;
            }

            return toRet;
        }

        /// <summary>
        /// Check if entry exist in database asynchronously.
        /// </summary>
        /// <param name="inId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>True if entity object exist in database.</returns>
        public virtual async Task<bool> ObjectExistAsync(long inId, CancellationToken cancellationToken)
        {
            // No exception handling here, unlike the other methods, so database errors reach the
            // caller.
            return await db.Set<Tdb>().AnyAsync(o => o.Id == inId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Update entity object in database asynchronously.
        /// </summary>
        /// <param name="inObject"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Task with Repository response object containing information about operation status and object itself.</returns>
        public virtual async Task<RepositoryResponseBase<Tdb>> UpdateAsync(Tdb inObject, CancellationToken cancellationToken)
        {
            RepositoryResponseBase<Tdb> toRet = new RepositoryResponseBase<Tdb>();
            Tdb dbObj = default;

            try
            {
                // A null object is mapped to id 0 so it fails as not found; this is checked before
                // validation, so a missing object is reported even when its properties are invalid
                // too.
                var primaryId = inObject?.Id ?? 0;
                dbObj = await db.Set<Tdb>().FirstOrDefaultAsync(o => o.Id == primaryId, cancellationToken).ConfigureAwait(false);

                if (dbObj == null)
                    throw new ObjectNotFoundException($"Update object error. Object with id: {primaryId}, not found in database.");

                List<ValidationResult> validationList = new List<ValidationResult>();
                var valid = GenericValidator.Validate(inObject, validationList);

                if (valid)
                {
                    // Only scalar values of the tracked object are copied from the input; the
                    // tracked instance is kept and returned, not the input object.
                    db.Entry(dbObj).CurrentValues.SetValues(inObject);
                    // This flag is copied by hand because SetValues copies only properties mapped
                    // to the database, and this value has to survive on the returned object.
                    dbObj.FlagNoDb_UserOpenedIncident = inObject.FlagNoDb_UserOpenedIncident;
                }
                else
                {
                    // Invalid input returns right away without logging, and the tracked object is
                    // left unchanged.
                    toRet.Success = false;
                    toRet.Message = "Not all properties are correct.";
                    toRet.MessageDescription = ValidationResultConverter.GetMessageDescription(validationList);
                    toRet.Value = inObject;
                    return toRet;
                }
                
                toRet.Success = true;
                toRet.Value = dbObj;
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError($"Error happened while updating {typeof(Tdb)}: {ex}");

                toRet.Success = false;
                toRet.Message = ex.Message;
                toRet.MessageDescription = "Detail error: " + ex;
                toRet.Value = dbObj;
            }

            return toRet;
        }
        #endregion
    }
}
