/*
 * Build and version constants, each number given as an int and as the matching string. The
 * assembly version strings are assembled from those numbers, and the informational version also
 * carries the build server and build id.
 */
namespace VideoOS.Build.Info
{
    internal static class BuildMetadata
    {
        public const int VersionMajor = 23;
        public const int VersionMinor = 2;
        public const int VersionRevision = 1;
        public const int VersionBuildNumber = 30;
        public const string VersionMajorString = "23";
        public const string VersionMinorString = "2";
        public const string VersionRevisionString = "1";
        public const string VersionBuildNumberString = "30";
        public const string CodeRevision = "$/XPCO/Release/v23.2/23.2.vNext|294385";
        public const string CodeBranch = "23.2.vNext";
        public const string BuildId = "140607878";
        public const string BuildServer = "tc";
        public const string AssemblyVersion = "23.2.0.0";
        public const string AssemblyInformationalVersion = "23.2.30.1 [tc-140607878]";
        public const string AssemblyFileVersion = "23.2.30.1";
    }
}
