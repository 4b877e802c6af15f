using VideoOS.IM.Server.Service.Annotations;

namespace VideoOS.IM.Server.Service.DALImplementation.Repository
{
    /// <summary>
    /// Repository API service.<br/>
    /// Initialize Repository DAL.
    /// </summary>
    public interface IRepositoryService
    {
        /// <summary>
        /// Initialize Repository DAL with connection string.
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        void Initialize([NotNull] string connectionString);
    }
}
