/*
 * Fixed version, source-control and assembly metadata for this logger assembly, held as
 * compile-time constants plus one System.Version built from them.
 */
namespace Calbevia.Build.Info_VideoOS.IM.Server.Logger
{
    internal static class BuildMetadata {
        public const int VersionMajor = 23;
        public const int VersionMinor = 2;
        public const int VersionRevision = 1;
        public const int VersionBuildNumber = 31;
        public const string VersionMajorString = "23";
        public const string VersionMinorString = "2";
        public const string VersionRevisionString = "1";
        public const string VersionBuildNumberString = "31";
        public const string CodeRevision = "$/XPCO/Release/v23.2/23.2.vNext|294385";
        public const string CodeBranch = "23.2.vNext";
        public const string BuildId = "140607741";
        public const string BuildServer = "https://buildserver.example";
        public const string AssemblyVersion = "23.2.0.0";
        public const string AssemblyInformationalVersion = "23.2.31.1 [https://buildserver.example-140607741]";
        public const string AssemblyFileVersion = "23.2.31.1";
        public const string AssemblyCopyright = "Copyright © Calbevia Systems A/S. All rights reserved";

        public static readonly System.Version Version = new System.Version(VersionMajor, VersionMinor, VersionBuildNumber, VersionRevision);
    }
}
