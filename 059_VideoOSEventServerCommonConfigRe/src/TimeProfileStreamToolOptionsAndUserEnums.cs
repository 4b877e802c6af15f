namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum  TimeProfilesSunclockTimeZone 
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Dateline Standard Time")]
        Dateline_Standard_Time = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UTC-11")]
        UTC11 = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Aleutian Standard Time")]
        Aleutian_Standard_Time = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Hawaiian Standard Time")]
        Hawaiian_Standard_Time = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Marquesas Standard Time")]
        Marquesas_Standard_Time = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Alaskan Standard Time")]
        Alaskan_Standard_Time = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UTC-09")]
        UTC09 = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific Standard Time (Mexico)")]
        Pacific_Standard_Time__Mexico_ = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UTC-08")]
        UTC08 = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific Standard Time")]
        Pacific_Standard_Time = 9,
        
        [System.Runtime.Serialization.EnumMember(Value = @"US Mountain Standard Time")]
        US_Mountain_Standard_Time = 10,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Mountain Standard Time (Mexico)")]
        Mountain_Standard_Time__Mexico_ = 11,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Mountain Standard Time")]
        Mountain_Standard_Time = 12,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Yukon Standard Time")]
        Yukon_Standard_Time = 13,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Central America Standard Time")]
        Central_America_Standard_Time = 14,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Central Standard Time")]
        Central_Standard_Time = 15,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Easter Island Standard Time")]
        Easter_Island_Standard_Time = 16,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Central Standard Time (Mexico)")]
        Central_Standard_Time__Mexico_ = 17,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Canada Central Standard Time")]
        Canada_Central_Standard_Time = 18,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SA Pacific Standard Time")]
        SA_Pacific_Standard_Time = 19,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Eastern Standard Time (Mexico)")]
        Eastern_Standard_Time__Mexico_ = 20,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Eastern Standard Time")]
        Eastern_Standard_Time = 21,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Haiti Standard Time")]
        Haiti_Standard_Time = 22,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Cuba Standard Time")]
        Cuba_Standard_Time = 23,
        
        [System.Runtime.Serialization.EnumMember(Value = @"US Eastern Standard Time")]
        US_Eastern_Standard_Time = 24,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Turks And Caicos Standard Time")]
        Turks_And_Caicos_Standard_Time = 25,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Paraguay Standard Time")]
        Paraguay_Standard_Time = 26,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic Standard Time")]
        Atlantic_Standard_Time = 27,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Venezuela Standard Time")]
        Venezuela_Standard_Time = 28,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Central Brazilian Standard Time")]
        Central_Brazilian_Standard_Time = 29,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SA Western Standard Time")]
        SA_Western_Standard_Time = 30,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific SA Standard Time")]
        Pacific_SA_Standard_Time = 31,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Newfoundland Standard Time")]
        Newfoundland_Standard_Time = 32,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Tocantins Standard Time")]
        Tocantins_Standard_Time = 33,
        
        [System.Runtime.Serialization.EnumMember(Value = @"E. South America Standard Time")]
        E__South_America_Standard_Time = 34,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SA Eastern Standard Time")]
        SA_Eastern_Standard_Time = 35,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Argentina Standard Time")]
        Argentina_Standard_Time = 36,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Greenland Standard Time")]
        Greenland_Standard_Time = 37,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Montevideo Standard Time")]
        Montevideo_Standard_Time = 38,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Magallanes Standard Time")]
        Magallanes_Standard_Time = 39,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Saint Pierre Standard Time")]
        Saint_Pierre_Standard_Time = 40,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Bahia Standard Time")]
        Bahia_Standard_Time = 41,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UTC-02")]
        UTC02 = 42,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Mid-Atlantic Standard Time")]
        MidAtlantic_Standard_Time = 43,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Azores Standard Time")]
        Azores_Standard_Time = 44,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Cape Verde Standard Time")]
        Cape_Verde_Standard_Time = 45,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UTC")]
        UTC = 46,
        
        [System.Runtime.Serialization.EnumMember(Value = @"GMT Standard Time")]
        GMT_Standard_Time = 47,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Greenwich Standard Time")]
        Greenwich_Standard_Time = 48,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Sao Tome Standard Time")]
        Sao_Tome_Standard_Time = 49,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Morocco Standard Time")]
        Morocco_Standard_Time = 50,
        
        [System.Runtime.Serialization.EnumMember(Value = @"W. Europe Standard Time")]
        W__Europe_Standard_Time = 51,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Central Europe Standard Time")]
        Central_Europe_Standard_Time = 52,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Romance Standard Time")]
        Romance_Standard_Time = 53,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Central European Standard Time")]
        Central_European_Standard_Time = 54,
        
        [System.Runtime.Serialization.EnumMember(Value = @"W. Central Africa Standard Time")]
        W__Central_Africa_Standard_Time = 55,
        
        [System.Runtime.Serialization.EnumMember(Value = @"GTB Standard Time")]
        GTB_Standard_Time = 56,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Middle East Standard Time")]
        Middle_East_Standard_Time = 57,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Egypt Standard Time")]
        Egypt_Standard_Time = 58,
        
        [System.Runtime.Serialization.EnumMember(Value = @"E. Europe Standard Time")]
        E__Europe_Standard_Time = 59,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Syria Standard Time")]
        Syria_Standard_Time = 60,
        
        [System.Runtime.Serialization.EnumMember(Value = @"West Bank Standard Time")]
        West_Bank_Standard_Time = 61,
        
        [System.Runtime.Serialization.EnumMember(Value = @"South Africa Standard Time")]
        South_Africa_Standard_Time = 62,
        
        [System.Runtime.Serialization.EnumMember(Value = @"FLE Standard Time")]
        FLE_Standard_Time = 63,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Israel Standard Time")]
        Israel_Standard_Time = 64,
        
        [System.Runtime.Serialization.EnumMember(Value = @"South Sudan Standard Time")]
        South_Sudan_Standard_Time = 65,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Kaliningrad Standard Time")]
        Kaliningrad_Standard_Time = 66,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Sudan Standard Time")]
        Sudan_Standard_Time = 67,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Libya Standard Time")]
        Libya_Standard_Time = 68,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Namibia Standard Time")]
        Namibia_Standard_Time = 69,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Jordan Standard Time")]
        Jordan_Standard_Time = 70,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Arabic Standard Time")]
        Arabic_Standard_Time = 71,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Turkey Standard Time")]
        Turkey_Standard_Time = 72,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Arab Standard Time")]
        Arab_Standard_Time = 73,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Belarus Standard Time")]
        Belarus_Standard_Time = 74,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Russian Standard Time")]
        Russian_Standard_Time = 75,
        
        [System.Runtime.Serialization.EnumMember(Value = @"E. Africa Standard Time")]
        E__Africa_Standard_Time = 76,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Volgograd Standard Time")]
        Volgograd_Standard_Time = 77,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Iran Standard Time")]
        Iran_Standard_Time = 78,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Arabian Standard Time")]
        Arabian_Standard_Time = 79,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Astrakhan Standard Time")]
        Astrakhan_Standard_Time = 80,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Azerbaijan Standard Time")]
        Azerbaijan_Standard_Time = 81,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Russia Time Zone 3")]
        Russia_Time_Zone_3 = 82,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Mauritius Standard Time")]
        Mauritius_Standard_Time = 83,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Saratov Standard Time")]
        Saratov_Standard_Time = 84,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Georgian Standard Time")]
        Georgian_Standard_Time = 85,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Caucasus Standard Time")]
        Caucasus_Standard_Time = 86,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Afghanistan Standard Time")]
        Afghanistan_Standard_Time = 87,
        
        [System.Runtime.Serialization.EnumMember(Value = @"West Asia Standard Time")]
        West_Asia_Standard_Time = 88,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Ekaterinburg Standard Time")]
        Ekaterinburg_Standard_Time = 89,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Pakistan Standard Time")]
        Pakistan_Standard_Time = 90,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Qyzylorda Standard Time")]
        Qyzylorda_Standard_Time = 91,
        
        [System.Runtime.Serialization.EnumMember(Value = @"India Standard Time")]
        India_Standard_Time = 92,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Sri Lanka Standard Time")]
        Sri_Lanka_Standard_Time = 93,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Nepal Standard Time")]
        Nepal_Standard_Time = 94,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Central Asia Standard Time")]
        Central_Asia_Standard_Time = 95,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Bangladesh Standard Time")]
        Bangladesh_Standard_Time = 96,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Omsk Standard Time")]
        Omsk_Standard_Time = 97,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Myanmar Standard Time")]
        Myanmar_Standard_Time = 98,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SE Asia Standard Time")]
        SE_Asia_Standard_Time = 99,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Altai Standard Time")]
        Altai_Standard_Time = 100,
        
        [System.Runtime.Serialization.EnumMember(Value = @"W. Mongolia Standard Time")]
        W__Mongolia_Standard_Time = 101,
        
        [System.Runtime.Serialization.EnumMember(Value = @"North Asia Standard Time")]
        North_Asia_Standard_Time = 102,
        
        [System.Runtime.Serialization.EnumMember(Value = @"N. Central Asia Standard Time")]
        N__Central_Asia_Standard_Time = 103,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Tomsk Standard Time")]
        Tomsk_Standard_Time = 104,
        
        [System.Runtime.Serialization.EnumMember(Value = @"China Standard Time")]
        China_Standard_Time = 105,
        
        [System.Runtime.Serialization.EnumMember(Value = @"North Asia East Standard Time")]
        North_Asia_East_Standard_Time = 106,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Singapore Standard Time")]
        Singapore_Standard_Time = 107,
        
        [System.Runtime.Serialization.EnumMember(Value = @"W. Australia Standard Time")]
        W__Australia_Standard_Time = 108,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Taipei Standard Time")]
        Taipei_Standard_Time = 109,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Ulaanbaatar Standard Time")]
        Ulaanbaatar_Standard_Time = 110,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Aus Central W. Standard Time")]
        Aus_Central_W__Standard_Time = 111,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Transbaikal Standard Time")]
        Transbaikal_Standard_Time = 112,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Tokyo Standard Time")]
        Tokyo_Standard_Time = 113,
        
        [System.Runtime.Serialization.EnumMember(Value = @"North Korea Standard Time")]
        North_Korea_Standard_Time = 114,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Korea Standard Time")]
        Korea_Standard_Time = 115,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Yakutsk Standard Time")]
        Yakutsk_Standard_Time = 116,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Cen. Australia Standard Time")]
        Cen__Australia_Standard_Time = 117,
        
        [System.Runtime.Serialization.EnumMember(Value = @"AUS Central Standard Time")]
        AUS_Central_Standard_Time = 118,
        
        [System.Runtime.Serialization.EnumMember(Value = @"E. Australia Standard Time")]
        E__Australia_Standard_Time = 119,
        
        [System.Runtime.Serialization.EnumMember(Value = @"AUS Eastern Standard Time")]
        AUS_Eastern_Standard_Time = 120,
        
        [System.Runtime.Serialization.EnumMember(Value = @"West Pacific Standard Time")]
        West_Pacific_Standard_Time = 121,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Tasmania Standard Time")]
        Tasmania_Standard_Time = 122,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Vladivostok Standard Time")]
        Vladivostok_Standard_Time = 123,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Lord Howe Standard Time")]
        Lord_Howe_Standard_Time = 124,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Bougainville Standard Time")]
        Bougainville_Standard_Time = 125,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Russia Time Zone 10")]
        Russia_Time_Zone_10 = 126,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Magadan Standard Time")]
        Magadan_Standard_Time = 127,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Norfolk Standard Time")]
        Norfolk_Standard_Time = 128,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Sakhalin Standard Time")]
        Sakhalin_Standard_Time = 129,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Central Pacific Standard Time")]
        Central_Pacific_Standard_Time = 130,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Russia Time Zone 11")]
        Russia_Time_Zone_11 = 131,
        
        [System.Runtime.Serialization.EnumMember(Value = @"New Zealand Standard Time")]
        New_Zealand_Standard_Time = 132,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UTC+12")]
        UTC_12 = 133,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Fiji Standard Time")]
        Fiji_Standard_Time = 134,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Kamchatka Standard Time")]
        Kamchatka_Standard_Time = 135,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Chatham Islands Standard Time")]
        Chatham_Islands_Standard_Time = 136,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UTC+13")]
        UTC_13 = 137,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Tonga Standard Time")]
        Tonga_Standard_Time = 138,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Samoa Standard Time")]
        Samoa_Standard_Time = 139,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Line Islands Standard Time")]
        Line_Islands_Standard_Time = 140,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum  StreamReferenceId 
    {
        [System.Runtime.Serialization.EnumMember(Value = @"28DC44C3-079E-4C94-8EC9-60363451EB40")]
        _28DC44C3079E4C948EC960363451EB40 = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"28DC44C3-079E-4C94-8EC9-60363451EB41")]
        _28DC44C3079E4C948EC960363451EB41 = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"28DC44C3-079E-4C94-8EC9-60363451EB42")]
        _28DC44C3079E4C948EC960363451EB42 = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum  ToolOptionsDeviceErrorTimeoutSec 
    {
        [System.Runtime.Serialization.EnumMember(Value = @"0")]
        _0 = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"5")]
        _5 = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"10")]
        _10 = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"15")]
        _15 = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"30")]
        _30 = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"45")]
        _45 = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"60")]
        _60 = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"120")]
        _120 = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"300")]
        _300 = 8,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum  UsersIdentityType 
    {
        [System.Runtime.Serialization.EnumMember(Value = @"InvalidIdentity")]
        InvalidIdentity = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UnknownIdentityType")]
        UnknownIdentityType = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsUser")]
        WindowsUser = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsGroup")]
        WindowsGroup = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Role")]
        Role = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"BasicUser")]
        BasicUser = 5,
    }


}

#pragma warning restore  1591

#pragma warning restore  1573
#pragma warning restore  472
#pragma warning restore  114
#pragma warning restore  108
