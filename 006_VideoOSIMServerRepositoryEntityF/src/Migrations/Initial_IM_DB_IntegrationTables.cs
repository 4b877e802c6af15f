namespace VideoOS.IM.Server.Repository.EntityFramework.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class Initial_IM_DB_IntegrationTables : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Initial_IM_DB_IntegrationTables));
        string IMigrationMetadata.Id
        {
            get { return "202106241248376_Initial_IM_DB"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.IMSelectedHosts",
                c => new
                    {
                        item_guid = c.Long(nullable: false, identity: true),
                        config_guid = c.String(),
                        host_id = c.String(maxLength: 128),
                        timestamp = c.Long(nullable: false),
                        removed_flag = c.Boolean(nullable: false),
                        removed_timestamp = c.Long(),
                    })
                .PrimaryKey(t => t.item_guid)
                .Index(t => new { t.host_id, t.removed_flag }, name: "iHostsHostRemoved");
            
            CreateTable(
                "dbo.IMIntegrationInformations",
                c => new
                    {
                        item_guid = c.Long(nullable: false, identity: true),
                        config_guid = c.String(),
                        last_login = c.DateTime(nullable: false),
                        last_configuration_load = c.DateTime(nullable: false),
                        controlclient_version = c.String(nullable: false),
                        mipplugin_version = c.String(nullable: false),
                        mipplugin_api_version = c.String(),
                        offlinecache_enabled = c.Boolean(nullable: false),
                        creation_date = c.DateTime(),
                        last_modified = c.Long(),
                        modified_by = c.String(),
                        removed_flag = c.Boolean(nullable: false),
                        removed_timestamp = c.Long(),
                    })
                .PrimaryKey(t => t.item_guid);
            
            CreateTable(
                "dbo.IMProvisionedHosts",
                c => new
                    {
                        item_guid = c.Long(nullable: false, identity: true),
                        config_guid = c.String(),
                        host_id = c.String(maxLength: 128),
                        hosturi = c.String(),
                        application_name = c.String(),
                        application_url = c.String(),
                        application_description = c.String(),
                        last_login = c.Long(nullable: false),
                        creation_date = c.DateTime(),
                        last_modified = c.Long(),
                        modified_by = c.String(),
                        removed_flag = c.Boolean(nullable: false),
                        removed_timestamp = c.Long(),
                    })
                .PrimaryKey(t => t.item_guid);
            
            CreateTable(
                "dbo.IMSelectedResources",
                c => new
                    {
                        item_guid = c.Long(nullable: false, identity: true),
                        config_guid = c.String(),
                        host_id = c.String(maxLength: 128),
                        resource_id = c.String(maxLength: 128),
                        timestamp = c.Long(nullable: false),
                        removed_flag = c.Boolean(nullable: false),
                        removed_timestamp = c.Long(),
                    })
                .PrimaryKey(t => t.item_guid)
                .Index(t => new { t.host_id, t.resource_id, t.removed_flag }, name: "iResourcesHostResourceRemoved");
            
            CreateTable(
                "dbo.IMIncidents",
                c => new
                    {
                        item_guid = c.Long(nullable: false, identity: true),
                        config_guid = c.String(),
                        name = c.String(),
                        incident_time = c.DateTime(),
                        description = c.String(),
                        location = c.String(),
                        owner = c.String(),
                        status = c.String(),
                        category = c.String(),
                        type = c.String(),
                        sequence_number = c.Long(nullable: false),
                        creation_date = c.DateTime(),
                        created_by = c.String(),
                        created_by_name = c.String(),
                        modification_date = c.DateTime(),
                        modified_by = c.String(),
                        modified_by_name = c.String(),
                        removed_flag = c.Boolean(nullable: false),
                        removed_by = c.String(),
                    })
                .PrimaryKey(t => t.item_guid);
            
            CreateTable(
                "dbo.IMIncidentCategories",
                c => new
                    {
                        item_guid = c.Long(nullable: false, identity: true),
                        config_guid = c.String(),
                        name = c.String(),
                        description = c.String(),
                        sort_order = c.Int(nullable: false),
                        color = c.String(),
                        amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        enabled = c.Boolean(nullable: false),
                        icon = c.String(),
                        label = c.String(),
                        value = c.String(),
                        unit = c.String(),
                        version = c.Int(nullable: false),
                        parent_guid = c.String(),
                        creation_date = c.DateTime(),
                        created_by = c.String(),
                        created_by_name = c.String(),
                        modification_date = c.DateTime(),
                        modified_by = c.String(),
                        modified_by_name = c.String(),
                        removed_flag = c.Boolean(nullable: false),
                        removed_by = c.String(),
                    })
                .PrimaryKey(t => t.item_guid);
            
            CreateTable(
                "dbo.IMIncidentEvents",
                c => new
                    {
                        item_guid = c.Long(nullable: false, identity: true),
                        start_time = c.DateTime(),
                        end_time = c.DateTime(),
                        report_time = c.DateTime(),
                        config_guid = c.String(),
                        source_id = c.Long(),
                        source_type = c.String(),
                        comment = c.String(),
                        duration = c.Long(nullable: false),
                        creation_date = c.DateTime(),
                        created_by = c.String(),
                        created_by_name = c.String(),
                        modification_date = c.DateTime(),
                        modified_by = c.String(),
                        modified_by_name = c.String(),
                        removed_flag = c.Boolean(nullable: false),
                        removed_by = c.String(),
                    })
                .PrimaryKey(t => t.item_guid);
            
            CreateTable(
                "dbo.IMSchedules",
                c => new
                    {
                        item_guid = c.Long(nullable: false, identity: true),
                        config_guid = c.String(),
                        name = c.String(),
                        time_of_day = c.Time(precision: 7),
                        description = c.String(),
                        interval = c.Long(nullable: false),
                        creation_date = c.DateTime(),
                        created_by = c.String(),
                        created_by_name = c.String(),
                        modification_date = c.DateTime(),
                        modified_by = c.String(),
                        modified_by_name = c.String(),
                        removed_flag = c.Boolean(nullable: false),
                        removed_by = c.String(),
                    })
                .PrimaryKey(t => t.item_guid);
            
        }
        
        public override void Down()
        {
            DropIndex("dbo.IMSelectedResources", "iResourcesHostResourceRemoved");
            DropIndex("dbo.IMSelectedHosts", "iHostsHostRemoved");
            DropTable("dbo.IMSchedules");
            DropTable("dbo.IMIncidentEvents");
            DropTable("dbo.IMIncidentCategories");
            DropTable("dbo.IMIncidents");
            DropTable("dbo.IMSelectedResources");
            DropTable("dbo.IMProvisionedHosts");
            DropTable("dbo.IMIntegrationInformations");
            DropTable("dbo.IMSelectedHosts");
        }
    }
}
