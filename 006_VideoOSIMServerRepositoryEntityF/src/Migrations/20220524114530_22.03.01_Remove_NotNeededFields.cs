namespace VideoOS.IM.Server.Repository.EntityFramework.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class _220301_Remove_NotNeededFields : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(_220301_Remove_NotNeededFields));
        
        public override void Up()
        {
            DropForeignKey("dbo.RepoIncidentCall", "ActionTypeId", "dbo.RepoDynamicalDataTypesAndOptions");
            DropIndex("dbo.RepoIncidentCall", new[] { "ActionTypeId" });
            DropColumn("dbo.RepoDraftSequence", "DraftSequenceIdentificationInt");
            DropColumn("dbo.RepoDraftSequence", "DraftSequenceIdentificationString");
            DropColumn("dbo.RepoDraftSequence", "DraftSequenceIdentificationApp");
            DropColumn("dbo.RepoDraftSequence", "IsVideoDraftSequence");
            DropColumn("dbo.RepoDraftSequence", "IsImageDraftSequence");
            DropColumn("dbo.RepoDraftSequence", "SoftDeleted");
            DropColumn("dbo.RepoIncidentSequence", "CameraAdditionalData");
            DropColumn("dbo.RepoIncidentSequence", "UserIdStr");
            DropColumn("dbo.RepoIncidentSequence", "UserName");
            DropColumn("dbo.RepoIncidentSequence", "Comment");
            DropColumn("dbo.RepoIncidentSequence", "ExportMessage");
            DropColumn("dbo.RepoIncidentSequence", "ExportCumulativeMessages");
            DropColumn("dbo.RepoIncidentSequence", "ExportContainErrors");
            DropColumn("dbo.RepoIncidentSequence", "ExportErrors");
            DropColumn("dbo.RepoIncidentSequence", "SoftDeleted");
            DropColumn("dbo.RepoIncident", "ActionTaken");
            DropColumn("dbo.RepoIncident", "LockerStatusStr");
            DropColumn("dbo.RepoIncident", "ErrorMessages");
            DropColumn("dbo.RepoIncident", "IsActive");
            DropColumn("dbo.RepoIncident", "ActiveMsUserId");
            DropColumn("dbo.RepoIncident", "ActiveSCId");
            DropColumn("dbo.RepoIncident", "TimeOfActive");
            DropColumn("dbo.RepoIncident", "SoftDeleted");
            DropColumn("dbo.RepoIncidentActivityLog", "UserTitle");
            DropColumn("dbo.RepoIncidentActivityLog", "MsUserId");
            DropColumn("dbo.RepoIncidentActivityLog", "AdditionalData");
            DropColumn("dbo.RepoIncidentActivityLog", "ActionType");
            DropColumn("dbo.RepoIncidentActivityLog", "SoftDeleted");
            DropColumn("dbo.RepoDynamicalDataTypesAndOptions", "SoftDeleted");
            DropColumn("dbo.RepoIncidentCall", "ActionTypeId");
            DropColumn("dbo.RepoIncidentCall", "AdditionalInfo");
            DropColumn("dbo.RepoIncidentCall", "AdditionalInfoData");
            DropColumn("dbo.RepoIncidentCall", "SoftDeleted");
            DropColumn("dbo.RepoIncidentComment", "UserIdStr");
            DropColumn("dbo.RepoIncidentComment", "TimeStamp");
            DropColumn("dbo.RepoIncidentComment", "SoftDeleted");
            DropColumn("dbo.RepoGlobalSettings", "GlobalSettingsIndentificatorLong");
            DropColumn("dbo.RepoGlobalSettings", "UserScopeId");
            DropColumn("dbo.RepoGlobalSettings", "MashineScopeId");
            DropColumn("dbo.RepoGlobalSettings", "SCAppScopeId");
            DropColumn("dbo.RepoGlobalSettings", "MCAppScopeId");
            DropColumn("dbo.RepoGlobalSettings", "CustomScopeId");
            DropColumn("dbo.RepoGlobalSettings", "ValueType");
            DropColumn("dbo.RepoGlobalSettings", "ValueBool");
            DropColumn("dbo.RepoGlobalSettings", "ValueLong");
            DropColumn("dbo.RepoGlobalSettings", "ValueString");
            DropColumn("dbo.RepoGlobalSettings", "ValueDecimal");
            DropColumn("dbo.RepoGlobalSettings", "ValueDateTime");
            DropColumn("dbo.RepoGlobalSettings", "SoftDeleted");
        }
        
        public override void Down()
        {
            AddColumn("dbo.RepoGlobalSettings", "SoftDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoGlobalSettings", "ValueDateTime", c => c.DateTime());
            AddColumn("dbo.RepoGlobalSettings", "ValueDecimal", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.RepoGlobalSettings", "ValueString", c => c.String());
            AddColumn("dbo.RepoGlobalSettings", "ValueLong", c => c.Long(nullable: false));
            AddColumn("dbo.RepoGlobalSettings", "ValueBool", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoGlobalSettings", "ValueType", c => c.String());
            AddColumn("dbo.RepoGlobalSettings", "CustomScopeId", c => c.String());
            AddColumn("dbo.RepoGlobalSettings", "MCAppScopeId", c => c.String());
            AddColumn("dbo.RepoGlobalSettings", "SCAppScopeId", c => c.String());
            AddColumn("dbo.RepoGlobalSettings", "MashineScopeId", c => c.String());
            AddColumn("dbo.RepoGlobalSettings", "UserScopeId", c => c.String());
            AddColumn("dbo.RepoGlobalSettings", "GlobalSettingsIndentificatorLong", c => c.Long(nullable: false));
            AddColumn("dbo.RepoIncidentComment", "SoftDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoIncidentComment", "TimeStamp", c => c.Time(precision: 7));
            AddColumn("dbo.RepoIncidentComment", "UserIdStr", c => c.String());
            AddColumn("dbo.RepoIncidentCall", "SoftDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoIncidentCall", "AdditionalInfoData", c => c.String());
            AddColumn("dbo.RepoIncidentCall", "AdditionalInfo", c => c.String());
            AddColumn("dbo.RepoIncidentCall", "ActionTypeId", c => c.Long());
            AddColumn("dbo.RepoDynamicalDataTypesAndOptions", "SoftDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoIncidentActivityLog", "SoftDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoIncidentActivityLog", "ActionType", c => c.String());
            AddColumn("dbo.RepoIncidentActivityLog", "AdditionalData", c => c.String());
            AddColumn("dbo.RepoIncidentActivityLog", "MsUserId", c => c.String());
            AddColumn("dbo.RepoIncidentActivityLog", "UserTitle", c => c.String());
            AddColumn("dbo.RepoIncident", "SoftDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoIncident", "TimeOfActive", c => c.DateTime());
            AddColumn("dbo.RepoIncident", "ActiveSCId", c => c.String());
            AddColumn("dbo.RepoIncident", "ActiveMsUserId", c => c.String());
            AddColumn("dbo.RepoIncident", "IsActive", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoIncident", "ErrorMessages", c => c.String());
            AddColumn("dbo.RepoIncident", "LockerStatusStr", c => c.String());
            AddColumn("dbo.RepoIncident", "ActionTaken", c => c.String());
            AddColumn("dbo.RepoIncidentSequence", "SoftDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoIncidentSequence", "ExportErrors", c => c.String());
            AddColumn("dbo.RepoIncidentSequence", "ExportContainErrors", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoIncidentSequence", "ExportCumulativeMessages", c => c.String());
            AddColumn("dbo.RepoIncidentSequence", "ExportMessage", c => c.String());
            AddColumn("dbo.RepoIncidentSequence", "Comment", c => c.String());
            AddColumn("dbo.RepoIncidentSequence", "UserName", c => c.String());
            AddColumn("dbo.RepoIncidentSequence", "UserIdStr", c => c.String());
            AddColumn("dbo.RepoIncidentSequence", "CameraAdditionalData", c => c.String());
            AddColumn("dbo.RepoDraftSequence", "SoftDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoDraftSequence", "IsImageDraftSequence", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoDraftSequence", "IsVideoDraftSequence", c => c.Boolean(nullable: false));
            AddColumn("dbo.RepoDraftSequence", "DraftSequenceIdentificationApp", c => c.String());
            AddColumn("dbo.RepoDraftSequence", "DraftSequenceIdentificationString", c => c.String());
            AddColumn("dbo.RepoDraftSequence", "DraftSequenceIdentificationInt", c => c.Int(nullable: false));
            CreateIndex("dbo.RepoIncidentCall", "ActionTypeId");
            AddForeignKey("dbo.RepoIncidentCall", "ActionTypeId", "dbo.RepoDynamicalDataTypesAndOptions", "Id");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202205241145302_22.03.01_Remove_NotNeededFields"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
