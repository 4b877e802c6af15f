/*
 * Build-time constants that identify this assembly's version, source branch and build, and supply
 * the values for its assembly attributes.
 */
namespace Calbevia.Build.Info_VideoOS.IM.Server.Repository
{
    using System;

    internal static class BuildMetadata
    {
        /// <summary>
        /// Each int constant has a matching string constant below, and they must be edited
        /// together.
        /// </summary>
        public const int VersionMajor = 23;
        public const int VersionMinor = 2;
        public const int VersionRevision = 1;
        public const int VersionBuildNumber = 31;
        public const string VersionMajorString = "23";
        public const string VersionMinorString = "2";
        public const string VersionRevisionString = "1";
        public const string VersionBuildNumberString = "31";
        public static readonly Version Version = new Version(VersionMajorString + "." + VersionMinorString + "." + VersionBuildNumberString + "." + VersionRevisionString);

        public const string CodeRevision = "$/XPCO/Release/v23.2/23.2.vNext|294385";
        public const string CodeBranch = "23.2.vNext";
        public const string BuildId = "140607741";
        public const string BuildServer = "https://ci-server.example";

        /// <summary>
        /// Keeps only major and minor (23.2), with build and revision fixed at 0.
        /// </summary>
        public const string AssemblyVersion = "23.2.0.0";
        public const string AssemblyInformationalVersion = "23.2.31.1 [https://ci-server.example-140607741]";
        public const string AssemblyFileVersion = "23.2.31.1";
        public const string AssemblyCopyright = "Copyright © Calbevia Systems A/S. All rights reserved";
    }
}
