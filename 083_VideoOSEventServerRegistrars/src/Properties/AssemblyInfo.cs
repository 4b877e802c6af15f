using System;

[assembly: System.Runtime.InteropServices.GuidAttribute("429bacb4-73de-436f-8eec-501fbcf360a5")]
[assembly: System.Reflection.AssemblyVersionAttribute("1.0.0.0")]

namespace VideoOS.EventServer.Registrars.Properties
{
abstract class AssemblyInfo
	{
		internal const string Major = "23";
		internal const string Minor = "2";
		internal const string Build = "30";
		internal const string Revision = "1";
		internal const string BuildDate = "6/2/2023 4:52:14 PM";
		internal const string Version = "23.2.30.1";
		internal const string FileVersion = "23.2.30.1";
		internal const string AssemblyVersion = "1.0.0.0";
		internal const string CompareVersion = "23.2.0.1";
		internal const string CompanyName = "";
		internal const string Copyright = "Copyright © Example Corp. All rights reserved";
		internal const string Trademark = "";
		internal const string ProductName = "VideoOS";
		internal const string Description = "Components for configuring the service handling alarms and maps"; 
		internal const string Comments = "";
		internal const string Configuration = "Release";
		internal const string FullDescription = "Components for configuring the service handling alarms and maps";
	}
}
