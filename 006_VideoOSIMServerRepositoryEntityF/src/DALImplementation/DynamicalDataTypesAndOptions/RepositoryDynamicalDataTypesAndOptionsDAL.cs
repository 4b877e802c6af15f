/*
 * Pairs the RepoDynamicalDataTypesAndOptions entity with the generic entity DAL and exposes it as
 * IRepositoryDynamicalDataTypesAndOptionsDAL; apart from the constructor, the class declares no
 * members.
 */
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common;
using VideoOS.IM.Server.Repository.Interfaces.DynamicalDataTypesAndOptions;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DynamicalDataTypesAndOptions;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.DynamicalDataTypesAndOptions
{
    /// <summary>
    /// Types and options storage; all database access comes from the generic base class.
    /// </summary>
    public class RepositoryDynamicalDataTypesAndOptionsDAL : RepositoryEntityObjectBaseDAL<RepoDynamicalDataTypesAndOptions>, IRepositoryDynamicalDataTypesAndOptionsDAL
    {
        /// <summary>
        /// The caller supplies the IncidentManagerContext, which is handed unchanged to the base
        /// class.
        /// </summary>
        public RepositoryDynamicalDataTypesAndOptionsDAL(IncidentManagerContext inDb) : base(inDb)
        {
        }
    }
}
