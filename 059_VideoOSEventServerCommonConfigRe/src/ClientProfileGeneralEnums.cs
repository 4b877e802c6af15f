using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Newtonsoft.Json.Converters;

namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    #pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
    #pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member '{dtoBase}.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
    
	/// <summary>
	/// Timeout for hiding the mouse pointer
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
	public enum ClientProfileGeneralApplicationHideMousePointerTimeout
	{
		[System.Runtime.Serialization.EnumMember(Value = @"Disabled")]
		Disabled = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"Seconds_5")]
		Seconds_5 = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"Seconds_10")]
		Seconds_10 = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"Seconds_20")]
		Seconds_20 = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"Seconds_30")]
		Seconds_30 = 4,
	}
	/// <summary>
	/// Lift privacy masking timeouts
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
	public enum ClientProfileGeneralApplicationLiftPrivacyMaskTimeout
	{
		[System.Runtime.Serialization.EnumMember(Value = @"Minutes_2")]
		Minutes_2 = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"Minutes_10")]
		Minutes_10 = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"Minutes_30")]
		Minutes_30 = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"Minutes_60")]
		Minutes_60 = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"Minutes_120")]
		Minutes_120 = 4,

		[System.Runtime.Serialization.EnumMember(Value = @"Until_Logout")]
		Until_Logout = 5,
	}
	/// <summary>
	/// Application startup setting
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
	public enum ClientProfileGeneralApplicationStartMode
	{
		[System.Runtime.Serialization.EnumMember(Value = @"FullScreen")]
		FullScreen = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"Maximized")]
		Maximized = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"Window")]
		Window = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"Last")]
		Last = 3,
	}
	/// <summary>
	/// The maximum number of devices that are searched in Centralized Search
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
	public enum ClientProfileGeneralCentralizedSearchMaxDeviceCount
	{
		[System.Runtime.Serialization.EnumMember(Value = @"Count_50")]
		Count_50 = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"Count_100")]
		Count_100 = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"Count_500")]
		Count_500 = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"Count_Unlimited")]
		Count_Unlimited = 3,
	}
	/// <summary>
	/// Image quality for image review
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
	public enum ClientProfileGeneralGeneralDefaultImageQuality
	{
		[System.Runtime.Serialization.EnumMember(Value = @"Full")]
		Full = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"SuperHigh")]
		SuperHigh = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"High")]
		High = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"Medium")]
		Medium = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"Low")]
		Low = 4,
	}
	/// <summary>
	/// Default video buffer size
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
	public enum ClientProfileGeneralGeneralDefaultVideoBuffer
	{
		[System.Runtime.Serialization.EnumMember(Value = @"Standard")]
		Standard = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"Minimum")]
		Minimum = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"VerySmall")]
		VerySmall = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"Small")]
		Small = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"Medium")]
		Medium = 4,

		[System.Runtime.Serialization.EnumMember(Value = @"Large")]
		Large = 5,

		[System.Runtime.Serialization.EnumMember(Value = @"VeryLarge")]
		VeryLarge = 6,

		[System.Runtime.Serialization.EnumMember(Value = @"Maximum")]
		Maximum = 7,
	}
	/// <summary>
	/// Background image for views with less cameras than available view items
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
	public enum ClientProfileGeneralGeneralEmptySpaces
	{
		[System.Runtime.Serialization.EnumMember(Value = @"CompanyLogo")]
		CompanyLogo = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"CustomLogo")]
		CustomLogo = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"Nothing")]
		Nothing = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"BlackImage")]
		BlackImage = 3,
	}
	/// <summary>
	/// Size of spacer between view items
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
	public enum ClientProfileGeneralGeneralViewGridSpacer
	{
		[System.Runtime.Serialization.EnumMember(Value = @"Hide")]
		Hide = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"Pixel1")]
		Pixel1 = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"Pixel2")]
		Pixel2 = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"Pixel3")]
		Pixel3 = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"Pixel4")]
		Pixel4 = 4,
	}
}
