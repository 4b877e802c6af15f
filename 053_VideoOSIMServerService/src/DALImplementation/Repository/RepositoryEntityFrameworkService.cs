/*
 * Sets up the Entity Framework repository. The constructor creates an InitializeRepository, and
 * Initialize null-checks the connection string before passing it to that object.
 */
using VideoOS.IM.Server.Repository.EntityFramework.Setup;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Service.DALImplementation.Repository
{
    public sealed class RepositoryEntityFrameworkService : IRepositoryService
    {
        [NotNull]
        private IInitializeRepository InitializeRepository { get; }

        public RepositoryEntityFrameworkService()
        {
            InitializeRepository = new InitializeRepository();
        }

        public void Initialize([NotNull] string connectionString)
        {
            connectionString.NullCheck();

            InitializeRepository.Initialize(connectionString);
        }
    }
}
