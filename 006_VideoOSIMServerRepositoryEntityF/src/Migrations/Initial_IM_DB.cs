namespace VideoOS.IM.Server.Repository.EntityFramework.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class Initial_IM_DB : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.RepoDraftSequence",
                c => new
                    {
                        DraftSequenceId = c.Long(nullable: false, identity: true),
                        CallerId = c.String(maxLength: 100),
                        CallerName = c.String(maxLength: 200),
                        ReceivedTime = c.DateTime(),
                        FacilityLocation = c.String(maxLength: 200),
                        ExtensionMobile = c.String(maxLength: 50),
                        UnitNumber = c.Int(nullable: false),
                        Notes = c.String(maxLength: 4000),
                        CallBackLat = c.String(maxLength: 100),
                        CallBackLong = c.String(maxLength: 100),
                        UsingCoordinates = c.Boolean(nullable: false),
                        ExternalIncidentId = c.String(maxLength: 100),
                        Code911 = c.String(maxLength: 20),
                        CallerLat = c.String(maxLength: 100),
                        CallerLon = c.String(maxLength: 100),
                        DateTimeOfCall = c.DateTime(),
                        IncidentTypes = c.String(maxLength: 250),
                        CallForService = c.String(maxLength: 250),
                        Outcome = c.String(maxLength: 250),
                        Disposition = c.String(maxLength: 250),
                        ReportNumber = c.String(maxLength: 100),
                        Agency = c.String(maxLength: 100),
                        ExtensionEmail = c.String(maxLength: 100),
                        IgnoreAutoClose = c.Boolean(nullable: false),
                        AlarmRequestGenerated = c.String(maxLength: 100),
                    })
                .PrimaryKey(t => t.DraftSequenceId);
            
            CreateTable(
                "dbo.RepoIncidentSequence",
                c => new
                    {
                        IncidentSequenceId = c.Long(nullable: false, identity: true),
                        IncidentId = c.Long(nullable: false),
                        DraftSequenceId = c.Long(nullable: false),
                        CallerId = c.String(maxLength: 100),
                        CallerName = c.String(maxLength: 200),
                        DateTimeReceived = c.DateTime(nullable: false),
                        FacilityLocation = c.String(maxLength: 200),
                        ExtensionMobile = c.String(maxLength: 50),
                        UnitNumber = c.Int(nullable: false),
                        Notes = c.String(maxLength: 4000),
                        CallBackLat = c.String(),
                        CallBackLong = c.String(),
                        UsingCoordinates = c.Boolean(nullable: false),
                        ExternalIncidentId = c.String(),
                        Code911 = c.String(),
                        CallerLat = c.String(),
                        CallerLon = c.String(),
                        DateTimeOfCall = c.DateTime(),
                        IncidentTypes = c.String(),
                        CallForService = c.String(),
                        Outcome = c.String(),
                        Disposition = c.String(),
                        ReportNumber = c.String(),
                        Agency = c.String(maxLength: 100),
                        ExtensionEmail = c.String(),
                        IgnoreAutoClose = c.Boolean(nullable: false),
                        AlarmRequestGenerated = c.String(),
                    })
                .PrimaryKey(t => t.IncidentSequenceId)
                .ForeignKey("dbo.RepoIncident", t => t.IncidentId, cascadeDelete: true)
                .ForeignKey("dbo.RepoDraftSequence", t => t.DraftSequenceId)
                .Index(t => t.IncidentId)
                .Index(t => t.DraftSequenceId);
            
            CreateTable(
                "dbo.RepoIncident",
                c => new
                    {
                        IncidentId = c.Long(nullable: false, identity: true),
                        CallerId = c.String(maxLength: 100),
                        CallerName = c.String(maxLength: 200),
                        DateTimeReceived = c.DateTime(nullable: false),
                        FacilityLocation = c.String(maxLength: 200),
                        ExtensionMobile = c.String(maxLength: 50),
                        UnitNumber = c.Int(nullable: false),
                        Notes = c.String(maxLength: 4000),
                        CallBackLat = c.String(),
                        CallBackLong = c.String(),
                        UsingCoordinates = c.Boolean(nullable: false),
                        ExternalIncidentId = c.String(),
                        Code911 = c.String(),
                        CallerLat = c.String(),
                        CallerLon = c.String(),
                        DateTimeOfCall = c.DateTime(),
                        IncidentTypes = c.String(),
                        CallForService = c.String(),
                        Outcome = c.String(),
                        Disposition = c.String(),
                        ReportNumber = c.String(),
                        Agency = c.String(maxLength: 100),
                        ExtensionEmail = c.String(),
                        IgnoreAutoClose = c.Boolean(nullable: false),
                        AlarmRequestGenerated = c.String(),
                        IncidentUri = c.Long(nullable: false),
                        TypeId = c.Long(nullable: false),
                        StatusId = c.Long(nullable: false),
                        Category1Id = c.Long(nullable: false),
                        Category2Id = c.Long(nullable: false),
                        Category3Id = c.Long(nullable: false),
                        Category4Id = c.Long(nullable: false),
                        Category5Id = c.Long(nullable: false),
                        AverageTicks = c.Long(nullable: false),
                        OpenedDateTime = c.DateTime(nullable: false),
                        RecentLogDateTime = c.DateTime(),
                        ClosedDateTime = c.DateTime(),
                        DraftIncidents_Ids = c.String(),
                        Title = c.String(),
                    })
                .PrimaryKey(t => t.IncidentId)
                .ForeignKey("dbo.RepoDynamicalDataTypesAndOptions", t => t.Category1Id)
                .ForeignKey("dbo.RepoDynamicalDataTypesAndOptions", t => t.Category2Id)
                .ForeignKey("dbo.RepoDynamicalDataTypesAndOptions", t => t.Category3Id)
                .ForeignKey("dbo.RepoDynamicalDataTypesAndOptions", t => t.Category4Id)
                .ForeignKey("dbo.RepoDynamicalDataTypesAndOptions", t => t.Category5Id)
                .ForeignKey("dbo.RepoDynamicalDataTypesAndOptions", t => t.StatusId)
                .ForeignKey("dbo.RepoDynamicalDataTypesAndOptions", t => t.TypeId)
                .Index(t => t.TypeId)
                .Index(t => t.StatusId)
                .Index(t => t.Category1Id)
                .Index(t => t.Category2Id)
                .Index(t => t.Category3Id)
                .Index(t => t.Category4Id)
                .Index(t => t.Category5Id);
            
            CreateTable(
                "dbo.RepoIncidentActivityLog",
                c => new
                    {
                        IncidentActivityLogId = c.Long(nullable: false, identity: true),
                        IncidentId = c.Long(nullable: false),
                        Invoker = c.String(),
                        DateTimeLogic = c.DateTime(nullable: false),
                        Information = c.String(),
                        IpAddress = c.String(),
                        LogMode = c.String(),
                        TransitionFrom = c.String(),
                        TransitionTo = c.String(),
                        LogJson = c.String(),
                        QuickLogTypeId = c.Long(nullable: false),
                        QuickLogType = c.String(),
                        QuickLogName = c.String(),
                        ActionTypeId = c.Long(nullable: false),
                        ActionType = c.String(),
                        TypeId = c.Long(nullable: false),
                        Type = c.String(),
                        StatusId = c.Long(nullable: false),
                        Status = c.String(),
                        Category1Id = c.Long(nullable: false),
                        Category1 = c.String(),
                        Category2Id = c.Long(nullable: false),
                        Category2 = c.String(),
                        Category3Id = c.Long(nullable: false),
                        Category3 = c.String(),
                        Category4Id = c.Long(nullable: false),
                        Category4 = c.String(),
                        Category5Id = c.Long(nullable: false),
                        Category5 = c.String(),
                        UnitNumber = c.Int(nullable: false),
                        UnitType = c.String(),
                        IncidentType = c.String(),
                        CallForService = c.String(),
                        IncidentDispo = c.String(),
                        NoteText = c.String(),
                        IsTerminalAction = c.Boolean(nullable: false),
                        AssignedUnit = c.String(),
                        TicksSinceLastUpdate = c.String(),
                    })
                .PrimaryKey(t => t.IncidentActivityLogId)
                .ForeignKey("dbo.RepoIncident", t => t.IncidentId, cascadeDelete: true)
                .Index(t => t.IncidentId);
            
            CreateTable(
                "dbo.RepoDynamicalDataTypesAndOptions",
                c => new
                    {
                        DynamicalDataTypeID = c.Long(nullable: false, identity: true),
                        TypeName = c.String(nullable: false, maxLength: 255),
                        Format = c.String(nullable: false, maxLength: 255),
                        FieldName = c.String(nullable: false, maxLength: 255),
                        MaxLength = c.Int(nullable: false),
                        IsRequiredOnExtension = c.String(nullable: false, maxLength: 255),
                        RegexString = c.String(maxLength: 255),
                        RegexStringUserFriendly = c.String(maxLength: 255),
                        MinRange = c.Decimal(nullable: false, precision: 18, scale: 2),
                        IsDefaultRange = c.Boolean(nullable: false),
                        MaxRange = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Data = c.String(maxLength: 255),
                        ValueState = c.String(maxLength: 255),
                        EventDate = c.DateTime(nullable: false),
                        Author = c.String(maxLength: 255),
                        Level = c.Int(nullable: false),
                        Category1Id = c.Long(nullable: false),
                        Category1Left = c.Long(nullable: false),
                        Category1Right = c.Long(nullable: false),
                        Category2Id = c.Long(nullable: false),
                        Category2Left = c.Long(nullable: false),
                        Category2Right = c.Long(nullable: false),
                        Category3Id = c.Long(nullable: false),
                        Category3Left = c.Long(nullable: false),
                        Category3Right = c.Long(nullable: false),
                        Category4Id = c.Long(nullable: false),
                        Category4Left = c.Long(nullable: false),
                        Category4Right = c.Long(nullable: false),
                        Category5Id = c.Long(nullable: false),
                        Category5Left = c.Long(nullable: false),
                        Category5Right = c.Long(nullable: false),
                        StatusId = c.Long(nullable: false),
                        StatusLeft = c.Long(nullable: false),
                        StatusRight = c.Long(nullable: false),
                        TypeId = c.Long(nullable: false),
                        TypeLeft = c.Long(nullable: false),
                        TypeRight = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.DynamicalDataTypeID);
            
            CreateTable(
                "dbo.RepoIncidentCall",
                c => new
                    {
                        IncidentCallId = c.Long(nullable: false, identity: true),
                        ActionTypeId = c.Long(nullable: false),
                        IncidentId = c.Long(nullable: false),
                        RecentLogDateTime = c.DateTime(),
                        ReceivedDateTime = c.DateTime(),
                        DoneDateTime = c.DateTime(),
                        SerializedObj = c.String(),
                        StatusId = c.Long(nullable: false),
                        TypeId = c.Long(nullable: false),
                        Caller = c.String(),
                        ExternalId = c.String(),
                        Location = c.String(),
                        IsTerminal = c.Boolean(nullable: false),
                        AssignedUnit = c.String(),
                    })
                .PrimaryKey(t => t.IncidentCallId)
                .ForeignKey("dbo.RepoDynamicalDataTypesAndOptions", t => t.ActionTypeId)
                .ForeignKey("dbo.RepoIncident", t => t.IncidentId, cascadeDelete: true)
                .Index(t => t.ActionTypeId)
                .Index(t => t.IncidentId);
            
            CreateTable(
                "dbo.RepoIncidentComment",
                c => new
                    {
                        IncidentCommentId = c.Long(nullable: false, identity: true),
                        IncidentId = c.Long(nullable: false),
                        DateTimeLogic = c.DateTime(nullable: false),
                        Invoker = c.String(maxLength: 50),
                        IpAddress = c.String(maxLength: 30),
                        AddedDateTime = c.DateTime(nullable: false),
                        Notes = c.String(maxLength: 4000),
                        OverrideDateTime = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.IncidentCommentId)
                .ForeignKey("dbo.RepoIncident", t => t.IncidentId, cascadeDelete: true)
                .Index(t => t.IncidentId);
            
            CreateTable(
                "dbo.RepoGlobalSettings",
                c => new
                    {
                        GlobalSettingsId = c.Long(nullable: false, identity: true),
                        Key = c.String(nullable: false, maxLength: 256),
                        Version = c.Long(nullable: false),
                        EffectiveDate = c.DateTime(nullable: false),
                        Author = c.String(nullable: false, maxLength: 256),
                        FileName = c.String(nullable: false, maxLength: 1024),
                        Notes = c.String(maxLength: 4000),
                        FileType = c.String(nullable: false, maxLength: 256),
                        MimeType = c.String(nullable: false, maxLength: 256),
                        IsBinary = c.Boolean(nullable: false),
                        Size = c.Int(nullable: false),
                        Timestamp = c.DateTime(nullable: false),
                        ModificationCounter = c.String(nullable: false, maxLength: 256),
                        ValueThumbnail = c.String(maxLength: 256),
                        Value = c.String(),
                    })
                .PrimaryKey(t => t.GlobalSettingsId);
            
        }
    }
}
