namespace VideoOS.IM.Server.Repository.EntityFramework.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using VideoOS.IM.Server.Repository.EntityFramework.Context;

    /// <summary>
    /// Migration settings for the incident manager context; schema changes reach the database only
    /// through explicit migrations.
    /// </summary>
    internal sealed class Configuration : DbMigrationsConfiguration<IncidentManagerContext>
    {
        public Configuration()
        {
            //AutomaticMigrationsEnabled ==false to not allow make up automatic DB initialization when no Migrations present
            AutomaticMigrationsEnabled = false; 
        }

        /// <summary>
        /// Seeds nothing, so a freshly migrated database starts with no incidents, settings or
        /// other rows.
        /// </summary>
        protected override void Seed(IncidentManagerContext context)
        {
        }
    }
}
