/*
 * Base for DAL classes that share one repository service, which is checked in the constructor and
 * kept read-only for derived classes.
 */
using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
using VideoOS.IM.Server.Repository.Interfaces;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Service.DALImplementation.Common
{
	public abstract class DtoObjectBaseDAL
    {
		[NotNull]
		protected readonly IRepositoryDAL _dbService;

		protected DtoObjectBaseDAL(IRepositoryDAL dbService)
		{
			dbService.NullCheck();
			_dbService = dbService;
		}
	}
}
