namespace VideoOS.IM.Server.Repository.EntityFramework.Setup
{
    using VideoOS.IM.Server.Repository.EntityFramework.Context;

    /// <summary>Brings the database named by a connection string to the latest migration.</summary>
    public interface IInitializeRepository
    {
        void Initialize(string connectionString);
    }

    public sealed class InitializeRepository : IInitializeRepository
    {
        public void Initialize(string connectionString)
        {
            using (var context = new IncidentManagerContext(connectionString))
            {
                context.InitializeDatabase();
            }
        }
    }
}
