using System;
using System.Reflection;

//Language=C#
namespace VideoOS.Transact.AdminPlugin
{
    abstract class AssemblyInfo
    {
        internal const string Major = "21";
        internal const string Minor = "2";
        internal const string Build = "597";
        internal const string Revision = "1";
        internal const string BuildDate = "9/3/2021 11:47:48 PM";

        internal const string Version = "21.2.597.1";
        internal const string FileVersion = "21.2.597.1";
        internal const string AssemblyVersion = "1.0.0.0";

        internal const string VersionYear = "2016";
        internal const string CompanyName = "";
        internal const string Copyright = "Copyright © Contoso Ltd. All rights reserved";
        internal const string Trademark = "";
        internal const string ProductName = "VideoOS";
        internal const string Description = "";
        internal const string Comments = "";
        internal const string Configuration = "Release";
        internal const string FullDescription = "";

        internal static string DisplayVersion
        {
            get
            {
                string displayVersion = Major + "." + Minor;

                int revision;
                if (int.TryParse(Revision, out revision) && revision > 0 && revision <= 26)
                {
                    displayVersion += ((char)('a' + revision - 1)).ToString();
                }

                return displayVersion;
            }
        }
    }
}
