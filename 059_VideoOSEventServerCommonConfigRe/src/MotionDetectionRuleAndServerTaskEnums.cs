namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MotionDetectionsGridSize
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Grid8X8")]
        Grid8X8 = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Grid16X16")]
        Grid16X16 = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"Grid32X32")]
        Grid32X32 = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"Grid64X64")]
        Grid64X64 = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MotionDetectionsProcessTime
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Ms100")]
        Ms100 = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Ms250")]
        Ms250 = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"Ms500")]
        Ms500 = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"Ms750")]
        Ms750 = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"Ms1000")]
        Ms1000 = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RemoveBasicOwnerInfoServerTaskItemSelection
    {
        [System.Runtime.Serialization.EnumMember(Value = @"0f1b9f18-a77b-49cd-8cec-6cf63a12ae3c")]
        _0f1b9f18A77b49cd8cec6cf63a12ae3c = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"37dd94e0-9731-481e-a6be-8f1bae7698e5")]
        _37dd94e09731481eA6be8f1bae7698e5 = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"66cd8207-0575-4f3c-9f7f-bfd0c997a7a9")]
        _66cd820705754f3c9f7fBfd0c997a7a9 = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"5335e2e2-8eb4-42ca-bf86-59ade5222137")]
        _5335e2e28eb442caBf8659ade5222137 = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"cd22f8ed-7d82-489a-a57e-f4859a79bf8e")]
        Cd22f8ed7d82489aA57eF4859a79bf8e = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"69439196-7766-4a53-9880-28fcfa7ec788")]
        _6943919677664a53988028fcfa7ec788 = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"b5409064-04ee-4d88-9204-77486b6f7726")]
        B540906404ee4d88920477486b6f7726 = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"25ae70d7-28fa-4569-be33-d35d7216e913")]
        _25ae70d728fa4569Be33D35d7216e913 = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"f16a939e-1ed6-4193-b1b5-a4f57cc665de")]
        F16a939e1ed64193B1b5A4f57cc665de = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"7feb4da9-2097-4a78-8f38-5df5a923c133")]
        _7feb4da920974a788f385df5a923c133 = 9,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReplaceHardwareServerTaskDriver
    {
        [System.Runtime.Serialization.EnumMember(Value = @"86")]
        _86 = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"459")]
        _459 = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"6000")]
        _6000 = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"608")]
        _608 = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"793")]
        _793 = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"402")]
        _402 = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"782")]
        _782 = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"711")]
        _711 = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"741")]
        _741 = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"795")]
        _795 = 9,
        [System.Runtime.Serialization.EnumMember(Value = @"788")]
        _788 = 10,
        [System.Runtime.Serialization.EnumMember(Value = @"10000")]
        _10000 = 11,
        [System.Runtime.Serialization.EnumMember(Value = @"756")]
        _756 = 12,
        [System.Runtime.Serialization.EnumMember(Value = @"461")]
        _461 = 13,
        [System.Runtime.Serialization.EnumMember(Value = @"767")]
        _767 = 14,
        [System.Runtime.Serialization.EnumMember(Value = @"30000")]
        _30000 = 15,
        [System.Runtime.Serialization.EnumMember(Value = @"605")]
        _605 = 16,
        [System.Runtime.Serialization.EnumMember(Value = @"806")]
        _806 = 17,
        [System.Runtime.Serialization.EnumMember(Value = @"214")]
        _214 = 18,
        [System.Runtime.Serialization.EnumMember(Value = @"727")]
        _727 = 19,
        [System.Runtime.Serialization.EnumMember(Value = @"748")]
        _748 = 20,
        [System.Runtime.Serialization.EnumMember(Value = @"710")]
        _710 = 21,
        [System.Runtime.Serialization.EnumMember(Value = @"409")]
        _409 = 22,
        [System.Runtime.Serialization.EnumMember(Value = @"779")]
        _779 = 23,
        [System.Runtime.Serialization.EnumMember(Value = @"798")]
        _798 = 24,
        [System.Runtime.Serialization.EnumMember(Value = @"781")]
        _781 = 25,
        [System.Runtime.Serialization.EnumMember(Value = @"411")]
        _411 = 26,
        [System.Runtime.Serialization.EnumMember(Value = @"713")]
        _713 = 27,
        [System.Runtime.Serialization.EnumMember(Value = @"729")]
        _729 = 28,
        [System.Runtime.Serialization.EnumMember(Value = @"616")]
        _616 = 29,
        [System.Runtime.Serialization.EnumMember(Value = @"792")]
        _792 = 30,
        [System.Runtime.Serialization.EnumMember(Value = @"458")]
        _458 = 31,
        [System.Runtime.Serialization.EnumMember(Value = @"617")]
        _617 = 32,
        [System.Runtime.Serialization.EnumMember(Value = @"734")]
        _734 = 33,
        [System.Runtime.Serialization.EnumMember(Value = @"614")]
        _614 = 34,
        [System.Runtime.Serialization.EnumMember(Value = @"477")]
        _477 = 35,
        [System.Runtime.Serialization.EnumMember(Value = @"759")]
        _759 = 36,
        [System.Runtime.Serialization.EnumMember(Value = @"787")]
        _787 = 37,
        [System.Runtime.Serialization.EnumMember(Value = @"791")]
        _791 = 38,
        [System.Runtime.Serialization.EnumMember(Value = @"785")]
        _785 = 39,
        [System.Runtime.Serialization.EnumMember(Value = @"776")]
        _776 = 40,
        [System.Runtime.Serialization.EnumMember(Value = @"677")]
        _677 = 41,
        [System.Runtime.Serialization.EnumMember(Value = @"653")]
        _653 = 42,
        [System.Runtime.Serialization.EnumMember(Value = @"714")]
        _714 = 43,
        [System.Runtime.Serialization.EnumMember(Value = @"30001")]
        _30001 = 44,
        [System.Runtime.Serialization.EnumMember(Value = @"712")]
        _712 = 45,
        [System.Runtime.Serialization.EnumMember(Value = @"604")]
        _604 = 46,
        [System.Runtime.Serialization.EnumMember(Value = @"328")]
        _328 = 47,
        [System.Runtime.Serialization.EnumMember(Value = @"704")]
        _704 = 48,
        [System.Runtime.Serialization.EnumMember(Value = @"766")]
        _766 = 49,
        [System.Runtime.Serialization.EnumMember(Value = @"5000")]
        _5000 = 50,
        [System.Runtime.Serialization.EnumMember(Value = @"809")]
        _809 = 51,
        [System.Runtime.Serialization.EnumMember(Value = @"465")]
        _465 = 52,
        [System.Runtime.Serialization.EnumMember(Value = @"398")]
        _398 = 53,
        [System.Runtime.Serialization.EnumMember(Value = @"784")]
        _784 = 54,
        [System.Runtime.Serialization.EnumMember(Value = @"421")]
        _421 = 55,
        [System.Runtime.Serialization.EnumMember(Value = @"20002")]
        _20002 = 56,
        [System.Runtime.Serialization.EnumMember(Value = @"780")]
        _780 = 57,
        [System.Runtime.Serialization.EnumMember(Value = @"763")]
        _763 = 58,
        [System.Runtime.Serialization.EnumMember(Value = @"621")]
        _621 = 59,
        [System.Runtime.Serialization.EnumMember(Value = @"790")]
        _790 = 60,
        [System.Runtime.Serialization.EnumMember(Value = @"764")]
        _764 = 61,
        [System.Runtime.Serialization.EnumMember(Value = @"407")]
        _407 = 62,
        [System.Runtime.Serialization.EnumMember(Value = @"728")]
        _728 = 63,
        [System.Runtime.Serialization.EnumMember(Value = @"696")]
        _696 = 64,
        [System.Runtime.Serialization.EnumMember(Value = @"676")]
        _676 = 65,
        [System.Runtime.Serialization.EnumMember(Value = @"652")]
        _652 = 66,
        [System.Runtime.Serialization.EnumMember(Value = @"720")]
        _720 = 67,
        [System.Runtime.Serialization.EnumMember(Value = @"803")]
        _803 = 68,
        [System.Runtime.Serialization.EnumMember(Value = @"688")]
        _688 = 69,
        [System.Runtime.Serialization.EnumMember(Value = @"797")]
        _797 = 70,
        [System.Runtime.Serialization.EnumMember(Value = @"260")]
        _260 = 71,
        [System.Runtime.Serialization.EnumMember(Value = @"30002")]
        _30002 = 72,
        [System.Runtime.Serialization.EnumMember(Value = @"410")]
        _410 = 73,
        [System.Runtime.Serialization.EnumMember(Value = @"637")]
        _637 = 74,
        [System.Runtime.Serialization.EnumMember(Value = @"794")]
        _794 = 75,
        [System.Runtime.Serialization.EnumMember(Value = @"768")]
        _768 = 76,
        [System.Runtime.Serialization.EnumMember(Value = @"707")]
        _707 = 77,
        [System.Runtime.Serialization.EnumMember(Value = @"777")]
        _777 = 78,
        [System.Runtime.Serialization.EnumMember(Value = @"615")]
        _615 = 79,
        [System.Runtime.Serialization.EnumMember(Value = @"815")]
        _815 = 80,
        [System.Runtime.Serialization.EnumMember(Value = @"449")]
        _449 = 81,
        [System.Runtime.Serialization.EnumMember(Value = @"646")]
        _646 = 82,
        [System.Runtime.Serialization.EnumMember(Value = @"675")]
        _675 = 83,
        [System.Runtime.Serialization.EnumMember(Value = @"706")]
        _706 = 84,
        [System.Runtime.Serialization.EnumMember(Value = @"493")]
        _493 = 85,
        [System.Runtime.Serialization.EnumMember(Value = @"689")]
        _689 = 86,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RulesStartActions
    {
        [System.Runtime.Serialization.EnumMember(Value = @"StartRecording")]
        StartRecording = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"PtzMoveToDefault")]
        PtzMoveToDefault = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"PtzMoveToPreset")]
        PtzMoveToPreset = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"SetDeviceOutputState")]
        SetDeviceOutputState = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"StartSetFramerate")]
        StartSetFramerate = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"StartSetRecordingFramerate")]
        StartSetRecordingFramerate = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"StartFeed")]
        StartFeed = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"RetrieveEdgeStorage")]
        RetrieveEdgeStorage = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"RetrieveEdgeStorageTimeOrMetadata")]
        RetrieveEdgeStorageTimeOrMetadata = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"StartRecordAllFrames")]
        StartRecordAllFrames = 9,
        [System.Runtime.Serialization.EnumMember(Value = @"SetBookmark")]
        SetBookmark = 10,
        [System.Runtime.Serialization.EnumMember(Value = @"CreateLogEntry")]
        CreateLogEntry = 11,
        [System.Runtime.Serialization.EnumMember(Value = @"VideoWallSetToCameras")]
        VideoWallSetToCameras = 12,
        [System.Runtime.Serialization.EnumMember(Value = @"VideoWallSetToText")]
        VideoWallSetToText = 13,
        [System.Runtime.Serialization.EnumMember(Value = @"VideoWallSetToPreset")]
        VideoWallSetToPreset = 14,
        [System.Runtime.Serialization.EnumMember(Value = @"ActivateArchiving")]
        ActivateArchiving = 15,
        [System.Runtime.Serialization.EnumMember(Value = @"VideoWallRemoveCameras")]
        VideoWallRemoveCameras = 16,
        [System.Runtime.Serialization.EnumMember(Value = @"DeviceChangeSettings")]
        DeviceChangeSettings = 17,
        [System.Runtime.Serialization.EnumMember(Value = @"StartPatrolling")]
        StartPatrolling = 18,
        [System.Runtime.Serialization.EnumMember(Value = @"PausePatrolling")]
        PausePatrolling = 19,
        [System.Runtime.Serialization.EnumMember(Value = @"DRARIVELAction:e4852d57-f44e-4514-950b-15ed63908266")]
        DRARIVELActionE4852d57F44e4514950b15ed63908266 = 20,
        [System.Runtime.Serialization.EnumMember(Value = @"DRARIVELAction:9c75c34f-8fe4-5267-91a4-357d9962ec6c")]
        DRARIVELAction9c75c34f8fe4526791a4357d9962ec6c = 21,
        [System.Runtime.Serialization.EnumMember(Value = @"DRARIVELAction:47c713ce-920e-5b05-ae25-b7cbc2f66235")]
        DRARIVELAction47c713ce920e5b05Ae25B7cbc2f66235 = 22,
        [System.Runtime.Serialization.EnumMember(Value = @"StartPluginOnDevices")]
        StartPluginOnDevices = 23,
        [System.Runtime.Serialization.EnumMember(Value = @"StopPluginOnDevices")]
        StopPluginOnDevices = 24,
        [System.Runtime.Serialization.EnumMember(Value = @"TriggerEventOnRemoteSite")]
        TriggerEventOnRemoteSite = 25,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RulesStopActions
    {
        [System.Runtime.Serialization.EnumMember(Value = @"StopRecording")]
        StopRecording = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"PtzMoveToDefault")]
        PtzMoveToDefault = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"PtzMoveToPreset")]
        PtzMoveToPreset = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"SetDeviceOutputState")]
        SetDeviceOutputState = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"StopSetFramerate")]
        StopSetFramerate = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"StopSetRecordingFramerate")]
        StopSetRecordingFramerate = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"StopFeed")]
        StopFeed = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"StopRecordAllFrames")]
        StopRecordAllFrames = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"VideoWallSetToCameras")]
        VideoWallSetToCameras = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"VideoWallSetToText")]
        VideoWallSetToText = 9,
        [System.Runtime.Serialization.EnumMember(Value = @"VideoWallSetToPreset")]
        VideoWallSetToPreset = 10,
        [System.Runtime.Serialization.EnumMember(Value = @"VideoWallRemoveCameras")]
        VideoWallRemoveCameras = 11,
        [System.Runtime.Serialization.EnumMember(Value = @"DeviceChangeSettings")]
        DeviceChangeSettings = 12,
        [System.Runtime.Serialization.EnumMember(Value = @"StopPatrolling")]
        StopPatrolling = 13,
        [System.Runtime.Serialization.EnumMember(Value = @"ResumePatrolling")]
        ResumePatrolling = 14,
        [System.Runtime.Serialization.EnumMember(Value = @"DRARIVELAction:e4852d57-f44e-4514-950b-15ed63908266")]
        DRARIVELActionE4852d57F44e4514950b15ed63908266 = 15,
        [System.Runtime.Serialization.EnumMember(Value = @"DRARIVELAction:9c75c34f-8fe4-5267-91a4-357d9962ec6c")]
        DRARIVELAction9c75c34f8fe4526791a4357d9962ec6c = 16,
        [System.Runtime.Serialization.EnumMember(Value = @"DRARIVELAction:47c713ce-920e-5b05-ae25-b7cbc2f66235")]
        DRARIVELAction47c713ce920e5b05Ae25B7cbc2f66235 = 17,
        [System.Runtime.Serialization.EnumMember(Value = @"StartPluginOnDevices")]
        StartPluginOnDevices = 18,
        [System.Runtime.Serialization.EnumMember(Value = @"StopPluginOnDevices")]
        StopPluginOnDevices = 19,
        [System.Runtime.Serialization.EnumMember(Value = @"TriggerEventOnRemoteSite")]
        TriggerEventOnRemoteSite = 20,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RulesStopRuleType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"TimeInterval")]
        TimeInterval = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Event")]
        Event = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"Timer")]
        Timer = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"None")]
        None = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SetClientTimeProfileServerTaskItemSelection
    {
        [System.Runtime.Serialization.EnumMember(Value = @"458BB54E-11AE-4786-BB34-3697848EA36A")]
        _458BB54E11AE4786BB343697848EA36A = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"E1A5D88E-6209-4344-B0A7-444F084105BB")]
        E1A5D88E62094344B0A7444F084105BB = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"00000000-0000-0000-0000-000000000000")]
        _00000000000000000000000000000000 = 2,
    }
}
