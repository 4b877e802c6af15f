namespace VideoOS.IM.Server.Repository.EntityFramework.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Resources;

    public sealed partial class Initial_IM_DB : DbMigration, IMigrationMetadata
    {
        private sealed partial class ColumnBuilders
        {
            internal TableColumns<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> BuildTableColumns(global::System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
                return (new TableColumns<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(c.Long(nullable: false, identity: true), c.Guid(nullable: false), c.String(), c.String(), c.DateTime(), c.DateTime(), c.String(), c.String(), c.String(), c.Int(nullable: false), c.String(), c.String(), c.Boolean(nullable: false), c.String(), c.Long(), c.Long(), c.DateTime(), c.String(), c.String(), c.DateTime(), c.String(), c.String(), c.Boolean(nullable: false), c.String()));
            }
        }
    }
}
