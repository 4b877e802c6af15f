namespace Calbevia.Build.Info_VideoOS.IM.Server.Service
{
    using System;

    /// <summary>
    /// Generated build constants. The numeric and string forms are kept as separate literals, so
    /// each pair must be changed together or they will disagree.
    /// </summary>
    internal static class BuildMetadata
    {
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
        public const string BuildServer = "https://build.example";
        public const string AssemblyVersion = "23.2.0.0";
        public const string AssemblyInformationalVersion = "23.2.31.1 [https://build-140607741.example]";
        public const string AssemblyFileVersion = "23.2.31.1";
        public const string AssemblyCopyright = "Copyright © Calbevia Systems A/S. All rights reserved";
        /// <summary>
        /// Ordered major, minor, build number, revision, matching AssemblyFileVersion rather than
        /// AssemblyVersion, which keeps zero for build and revision.
        /// </summary>
        public static readonly Version Version = new Version(23, 2, 31, 1);
    }
}
