namespace VideoOS.IM.Server.Repository.EntityFramework.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class Initial_IM_DB_ApplicationTables : DbMigration // no Id or Target: outside the migration chain
    {
        public override void Up()
        {
            CreateTable(
                "dbo.BasicUser",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        User_id = c.String(),
                        User_name = c.String(maxLength: 255),
                        Name = c.String(maxLength: 255),
                        Type = c.String(maxLength: 128),
                        LastLoggedInTime = c.Long(),
                        LastModified = c.DateTime(precision: 7),
                        LoginEnabled = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.ApplicationProfile_Query",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        NodeName = c.String(maxLength: 255),
                        NodeType = c.String(maxLength: 255),
                        SortingOrder = c.String(),
                        SelectAll = c.String(),
                        SelectAllBegin = c.Long(),
                        SelectAllEnd = c.Long(nullable: false),
                        LastModified = c.DateTime(precision: 7),
                        LastLoggedInTime = c.Long(),
                        LastLogginInTime = c.DateTime(precision: 7),
                        IsList = c.Boolean(),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.ApplicationProfile",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        Profile_id = c.String(),
                        Profile_Name = c.String(maxLength: 255),
                        Profile_owner = c.String(),
                        LastModified = c.DateTime(precision: 7),
                        Profile_SchemaVersion = c.String(),
                        IsProtected = c.Boolean(nullable: false),
                        ProtectedComment = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.ApplicationProfile_Query_Where",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Int(nullable: false),
                        NodeName = c.String(maxLength: 128),
                        NodeType = c.String(maxLength: 128),
                        Operator = c.String(),
                        Value = c.String(),
                        BracketOpen = c.String(),
                        BracketClose = c.String(),
                        LastModified = c.DateTime(precision: 7),
                        WithOperatorNot = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Builder_Usersetting",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        Profile_id = c.String(),
                        Name = c.String(maxLength: 255),
                        Type = c.String(maxLength: 255),
                        Value = c.String(maxLength: 255),
                        LastModified = c.DateTime(precision: 7),
                        ParamInformation = c.String(maxLength: 255),
                        HelpCode = c.String(maxLength: 255),
                        HelpText = c.String(maxLength: 255),
                        HelpInformation = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Version",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        Version = c.String(maxLength: 255),
                        Name = c.String(maxLength: 255),
                        Company = c.String(maxLength: 255),
                        Comment = c.String(maxLength: 255),
                        InstallDate = c.DateTime(precision: 7),
                        LastModified = c.DateTime(precision: 7),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Contact",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        Contact_id = c.String(),
                        Target_device_id = c.String(),
                        Target_recipient = c.String(maxLength: 255),
                        Target_type_ref_id = c.String(),
                        Begin_date_time = c.DateTime(precision: 7),
                        Expire_date_time = c.DateTime(precision: 7),
                        Number_of_notifications = c.Int(nullable: false),
                        Force_new_alarm_delay = c.Int(nullable: false),
                        Re_engage_alarm_delay = c.Int(nullable: false),
                        Force_new_ticket = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Federation",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        Federation_id = c.String(),
                        Name = c.String(maxLength: 255),
                        Start_Port = c.String(),
                        End_Port = c.String(),
                        Service_Uri = c.String(maxLength: 255),
                        Allow_Read = c.Boolean(nullable: false),
                        Allow_Update = c.Boolean(nullable: false),
                        Primary_type = c.String(maxLength: 255),
                        Detaid = c.String(),
                        DetaidOwner = c.String(maxLength: 255),
                        LastModified = c.DateTime(precision: 7),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Inbox",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        Inbox_id = c.String(),
                        InboxCreator = c.String(maxLength: 255),
                        StartDateTime = c.DateTime(precision: 7),
                        RecipientId = c.String(maxLength: 255),
                        RecipientType = c.String(maxLength: 255),
                        DeviceId = c.String(),
                        ServiceURL = c.String(),
                        MessageType = c.String(maxLength: 255),
                        MessageStatus = c.String(maxLength: 255),
                        MessageBody = c.String(),
                        Subject = c.String(),
                        PushMessageId = c.String(),
                        Encoding = c.String(maxLength: 255),
                        TransactionNo = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.License",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        Number = c.String(),
                        Name = c.String(maxLength: 255),
                        Hardware_key = c.String(maxLength: 255),
                        Auxiliary_hardware_key = c.String(maxLength: 255),
                        Installation_code = c.String(maxLength: 255),
                        Activation_code = c.String(maxLength: 255),
                        Activation_date = c.DateTime(precision: 7),
                        Activation_sequence_number = c.Int(nullable: false),
                        Invalid_install_hardwarekey = c.String(maxLength: 255),
                        Invalid_install_auxhardwarekey = c.String(maxLength: 255),
                        Invalid_install_date = c.DateTime(precision: 7),
                        Invalid_install_seqno = c.Int(nullable: false),
                        Additional_software_number_of_channels = c.Int(nullable: false),
                        Additional_hardware_number_of_channels = c.Int(nullable: false),
                        Additional_hardware_needeed = c.Int(nullable: false),
                        Software_registration_code = c.String(maxLength: 255),
                        Detaid = c.String(),
                        DetaidKey = c.Long(nullable: false),
                        LastModified = c.DateTime(precision: 7),
                        ODEPathKey = c.Long(nullable: false),
                        OwnerText = c.String(maxLength: 255),
                        ChangePath = c.String(maxLength: 255),
                        AdIDPath = c.String(maxLength: 255),
                        ChangePathKey = c.Long(),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Message",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        Message_id = c.String(),
                        TimeStamp = c.DateTime(precision: 7),
                        Recipient_id = c.String(),
                        Unit_id = c.String(),
                        Channel_id = c.String(),
                        Message_text = c.String(),
                        Action_list_routing = c.String(),
                        Message_type = c.String(),
                        Message_id_ref = c.String(),
                        Message_code = c.String(maxLength: 255),
                        Message_Key = c.Long(),
                        Encryption = c.String(maxLength: 255),
                        SenderIdentityId = c.String(maxLength: 255),
                        SenderUserId = c.String(maxLength: 255),
                        SenderDetaIdOwner = c.String(),
                        SenderLoginId = c.String(maxLength: 255),
                        ClientMessageId = c.String(),
                        UserAndClientID = c.String(),
                        UserAndClientIDFK = c.Long(),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Recorder_PTZ",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        NodeName = c.String(maxLength: 255),
                        NodeType = c.String(maxLength: 255),
                        Parameter_id = c.String(),
                        LastModified = c.DateTime(precision: 7),
                        Preset_vision_position_X = c.Int(),
                        Preset_vision_position_Y = c.Int(),
                        Preset_zoom_scale = c.Decimal(precision: 18, scale: 2),
                        TranslationLogic = c.String(maxLength: 255),
                        PanPositionMin = c.Decimal(precision: 18, scale: 2),
                        PanPositionMax = c.Decimal(precision: 18, scale: 2),
                        PanAccuracy = c.Decimal(precision: 18, scale: 2),
                        PanSpeedMin = c.Decimal(precision: 18, scale: 2),
                        PanSpeedMax = c.Decimal(precision: 18, scale: 2),
                        PanSpeedInterval = c.Decimal(precision: 18, scale: 2),
                        TiltPositionMin = c.Decimal(precision: 18, scale: 2),
                        TiltPositionMax = c.Decimal(precision: 18, scale: 2),
                        TiltAccuracy = c.Decimal(precision: 18, scale: 2),
                        TiltSpeedMin = c.Decimal(precision: 18, scale: 2),
                        TiltSpeedMax = c.Decimal(precision: 18, scale: 2),
                        TiltSpeedInterval = c.Decimal(precision: 18, scale: 2),
                        ZoomPositionMin = c.Decimal(precision: 18, scale: 2),
                        ZoomPositionMax = c.Decimal(precision: 18, scale: 2),
                        ZoomAccuracy = c.Decimal(precision: 18, scale: 2),
                        ZoomSpeedMin = c.Decimal(precision: 18, scale: 2),
                        ZoomSpeedMax = c.Decimal(precision: 18, scale: 2),
                        ZoomSpeedInterval = c.Decimal(precision: 18, scale: 2),
                        LensSizeMin = c.Decimal(precision: 18, scale: 2),
                        LensSizeMax = c.Decimal(precision: 18, scale: 2),
                        LensSizeAccuracy = c.Decimal(precision: 18, scale: 2),
                        DetaId = c.String(),
                        DetaIdOwner = c.String(maxLength: 255),
                        Property_value_type = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Recorder_PTZ_Control",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        Control_id = c.String(),
                        Control_type = c.String(maxLength: 255),
                        PtzMaskId = c.Long(),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Recorder_PTZ_Position",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        Type = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.Server_Setting",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Int(nullable: false),
                        SettingID = c.Long(nullable: false),
                        Value = c.String(maxLength: 255),
                        ValueType = c.String(maxLength: 255),
                        ValueArrayXml = c.String(),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.SetupServer",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        Name = c.String(maxLength: 255),
                        Webserver_name = c.String(maxLength: 255),
                        Webserver_port = c.Int(nullable: false),
                        Filescanner_name = c.String(maxLength: 255),
                        Filescanner_port = c.Int(nullable: false),
                        Smtpserver_name = c.String(maxLength: 255),
                        Smtpserver_port = c.Int(nullable: false),
                        Snmpserver_name = c.String(maxLength: 255),
                        Snmpserver_port = c.Int(nullable: false),
                        Database_name = c.String(maxLength: 255),
                        Database_version = c.String(maxLength: 255),
                        FTPserver_name = c.String(maxLength: 255),
                        FTPserver_port = c.Int(nullable: false),
                        Installer_URL = c.String(maxLength: 255),
                        SP4inUse = c.Boolean(nullable: false),
                        ServerURL = c.String(maxLength: 255),
                        AdminInactivity = c.Long(nullable: false),
                        GatewayIP = c.String(maxLength: 255),
                        Client2VideoAPI = c.Boolean(),
                        BasicUserID = c.String(maxLength: 255),
                        SearchForClientReloadChanges = c.Boolean(),
                        OverrideAlarmSequence = c.Boolean(),
                        ChangeSoftware = c.Boolean(),
                        Version_id = c.String(),
                        Version_Name = c.String(maxLength: 255),
                        Version_Company = c.String(maxLength: 255),
                        SoftwareVersion_id = c.String(),
                        SoftwareVersion_Name = c.String(maxLength: 255),
                        SoftwareVersion_Company = c.String(maxLength: 255),
                        Version_Comment = c.String(maxLength: 255),
                        LastModified = c.DateTime(precision: 7),
                        FileHandlingFolder = c.String(maxLength: 255),
                        IMSupportAdminPassword = c.String(maxLength: 255),
                        AccessControlUsage = c.Boolean(nullable: false),
                        AlarmServiceUsage = c.Boolean(nullable: false),
                        LDAPIntegrationUsage = c.Boolean(nullable: false),
                        LocationServiceUsage = c.Boolean(nullable: false),
                        MapsServiceUsage = c.Boolean(nullable: false),
                        MobileClientUsage = c.Boolean(nullable: false),
                        SoftProofPrintUsage = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.User_Profile",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        Profile_id = c.String(),
                        Profile_owner = c.String(maxLength: 255),
                        LastModified = c.DateTime(precision: 7),
                    })
                .PrimaryKey(t => t.id);
            
            CreateTable(
                "dbo.User_License",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        License_id = c.String(),
                        Name = c.String(maxLength: 255),
                        Hardware_key = c.String(maxLength: 255),
                        Auxiliary_hardware_key = c.String(maxLength: 255),
                        Installation_code = c.String(maxLength: 255),
                        Activation_code = c.String(maxLength: 255),
                        Activation_date = c.DateTime(precision: 7),
                        Activation_sequence_number = c.Int(nullable: false),
                        Invalid_install_hardwarekey = c.String(maxLength: 255),
                        Invalid_install_auxhardwarekey = c.String(maxLength: 255),
                        Invalid_install_date = c.DateTime(precision: 7),
                        Invalid_install_seqno = c.Int(nullable: false),
                        Additional_software_number_of_channels = c.Int(nullable: false),
                        Additional_hardware_number_of_channels = c.Int(nullable: false),
                        Additional_hardware_needeed = c.Int(nullable: false),
                        Software_registration_code = c.String(maxLength: 255),
                        Key = c.Long(nullable: false),
                        LastModified = c.DateTime(precision: 7),
                        OwnerText = c.String(maxLength: 255),
                        OCPKey = c.Long(nullable: false),
                        ODEPathKey = c.Long(nullable: false),
                        ChangePath = c.String(maxLength: 255),
                        ProfilePath = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.id);
            
            CreateIndex("dbo.ApplicationProfile", new[] { "Profile_id", "Profile_owner" }, unique: true, name: "IX_Profile_idProfile_owner");
            CreateIndex("dbo.Builder_Usersetting", new[] { "Profile_id", "Name" }, unique: true, name: "IX_Profile_idName");
            CreateIndex("dbo.Version", "id", unique: true, name: "IX_id");
            CreateIndex("dbo.Contact", "Contact_id", unique: true, name: "IX_Contact_id");
            CreateIndex("dbo.Federation", "Federation_id", unique: true, name: "IX_Federation_id");
            CreateIndex("dbo.Inbox", "Inbox_id", unique: true, name: "IX_Inbox_id");
            CreateIndex("dbo.License", "Number", unique: true, name: "IX_License_number");
            CreateIndex("dbo.Message", "Message_id", unique: true, name: "IX_Message_id");
            CreateIndex("dbo.Recorder_PTZ", new[] { "NodeName", "Parameter_id" }, unique: true, name: "IX-PTZ_Nodename_Parameter_id");
            CreateIndex("dbo.Recorder_PTZ_Control", "Control_id", unique: true, name: "IX-PTZ_Control_id");
            CreateIndex("dbo.Recorder_PTZ_Position", "Type", unique: true, name: "IX_Type");
            CreateIndex("dbo.Server_Setting", "SettingID", unique: true, name: "IX_SettingID");
            CreateIndex("dbo.User_Profile", "Profile_id", unique: true, name: "IX_Profile_id");
            CreateIndex("dbo.User_License", "License_id", unique: true, name: "IX_License_id");
        }
        
        public override void Down()
        {
            DropIndex("dbo.User_License", "IX_License_id");
            DropIndex("dbo.User_Profile", "IX_Profile_id");
            DropIndex("dbo.Server_Setting", "IX_SettingID");
            DropIndex("dbo.Recorder_PTZ_Position", "IX_Type");
            DropIndex("dbo.Recorder_PTZ_Control", "IX-PTZ_Control_id");
            DropIndex("dbo.Recorder_PTZ", "IX-PTZ_Nodename_Parameter_id");
            DropIndex("dbo.Message", "IX_Message_id");
            DropIndex("dbo.License", "IX_License_number");
            DropIndex("dbo.Inbox", "IX_Inbox_id");
            DropIndex("dbo.Federation", "IX_Federation_id");
            DropIndex("dbo.Contact", "IX_Contact_id");
            DropIndex("dbo.Version", "IX_id");
            DropIndex("dbo.Builder_Usersetting", "IX_Profile_idName");
            DropIndex("dbo.ApplicationProfile", "IX_Profile_idProfile_owner");
            DropTable("dbo.User_License");
            DropTable("dbo.User_Profile");
            DropTable("dbo.SetupServer");
            DropTable("dbo.Server_Setting");
            DropTable("dbo.Recorder_PTZ_Position");
            DropTable("dbo.Recorder_PTZ_Control");
            DropTable("dbo.Recorder_PTZ");
            DropTable("dbo.Message");
            DropTable("dbo.License");
            DropTable("dbo.Inbox");
            DropTable("dbo.Federation");
            DropTable("dbo.Contact");
            DropTable("dbo.Version");
            DropTable("dbo.Builder_Usersetting");
            DropTable("dbo.ApplicationProfile_Query_Where");
            DropTable("dbo.ApplicationProfile");
            DropTable("dbo.ApplicationProfile_Query");
            DropTable("dbo.BasicUser");
        }
    }
}
