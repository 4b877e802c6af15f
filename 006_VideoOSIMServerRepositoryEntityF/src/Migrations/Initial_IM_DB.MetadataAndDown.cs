/*
 * Reverts the first Entity Framework 6 migration for the incident repository and supplies the
 * metadata EF uses to identify it. Id names the migration, Source supplies no earlier model, and
 * Target reads the resulting model snapshot from this class's embedded resources. Down undoes the
 * schema in three passes: foreign keys first, then indexes, then the eight tables.
 */
namespace VideoOS.IM.Server.Repository.EntityFramework.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class Initial_IM_DB : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Reads the resource file compiled with this migration; if that resource is missing,
        /// GetString throws at runtime.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(Initial_IM_DB));
        
        /// <summary>
        /// EF records this Id in its migration history table and orders migrations by it, so it
        /// must not change once the migration has been applied.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "202204131243570_Initial_IM_DB"; }
        }
        
        string IMigrationMetadata.Source
        {
            // Null means no earlier model snapshot is supplied for comparison.
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            // EF compares this stored model with the current code model to detect pending changes.
            get { return Resources.GetString("Target"); }
        }

        public override void Down()
        {
            // Every foreign key is dropped before any table, so the tables below can be removed in
            // any order without the database rejecting a drop of a still-referenced table.
            DropForeignKey("dbo.RepoIncidentSequence", "DraftSequenceId", "dbo.RepoDraftSequence");
            DropForeignKey("dbo.RepoIncidentSequence", "IncidentId", "dbo.RepoIncident");
            DropForeignKey("dbo.RepoIncidentComment", "IncidentId", "dbo.RepoIncident");
            DropForeignKey("dbo.RepoIncidentCall", "IncidentId", "dbo.RepoIncident");
            DropForeignKey("dbo.RepoIncidentCall", "ActionTypeId", "dbo.RepoDynamicalDataTypesAndOptions");
            DropForeignKey("dbo.RepoIncident", "TypeId", "dbo.RepoDynamicalDataTypesAndOptions");
            DropForeignKey("dbo.RepoIncident", "StatusId", "dbo.RepoDynamicalDataTypesAndOptions");
            DropForeignKey("dbo.RepoIncident", "Category5Id", "dbo.RepoDynamicalDataTypesAndOptions");
            DropForeignKey("dbo.RepoIncident", "Category4Id", "dbo.RepoDynamicalDataTypesAndOptions");
            DropForeignKey("dbo.RepoIncident", "Category3Id", "dbo.RepoDynamicalDataTypesAndOptions");
            DropForeignKey("dbo.RepoIncident", "Category2Id", "dbo.RepoDynamicalDataTypesAndOptions");
            DropForeignKey("dbo.RepoIncident", "Category1Id", "dbo.RepoDynamicalDataTypesAndOptions");
            DropForeignKey("dbo.RepoIncidentActivityLog", "IncidentId", "dbo.RepoIncident");
            // Indexes on the former foreign-key columns are removed before their tables.
            DropIndex("dbo.RepoIncidentComment", new[] { "IncidentId" });
            DropIndex("dbo.RepoIncidentCall", new[] { "IncidentId" });
            DropIndex("dbo.RepoIncidentCall", new[] { "ActionTypeId" });
            DropIndex("dbo.RepoIncidentActivityLog", new[] { "IncidentId" });
            DropIndex("dbo.RepoIncident", new[] { "Category5Id" });
            DropIndex("dbo.RepoIncident", new[] { "Category4Id" });
            DropIndex("dbo.RepoIncident", new[] { "Category3Id" });
            DropIndex("dbo.RepoIncident", new[] { "Category2Id" });
            DropIndex("dbo.RepoIncident", new[] { "Category1Id" });
            DropIndex("dbo.RepoIncident", new[] { "StatusId" });
            DropIndex("dbo.RepoIncident", new[] { "TypeId" });
            DropIndex("dbo.RepoIncidentSequence", new[] { "DraftSequenceId" });
            DropIndex("dbo.RepoIncidentSequence", new[] { "IncidentId" });
            // Dropping these tables deletes all of their rows, so running Down loses every stored
            // incident, comment, call, log entry and setting.
            DropTable("dbo.RepoGlobalSettings");
            DropTable("dbo.RepoIncidentComment");
            DropTable("dbo.RepoIncidentCall");
            DropTable("dbo.RepoDynamicalDataTypesAndOptions");
            DropTable("dbo.RepoIncidentActivityLog");
            DropTable("dbo.RepoIncident");
            DropTable("dbo.RepoIncidentSequence");
            DropTable("dbo.RepoDraftSequence");
        }
    }
}
