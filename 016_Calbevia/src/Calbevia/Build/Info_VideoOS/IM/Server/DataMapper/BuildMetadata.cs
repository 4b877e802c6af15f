/*
 * Holds build and version details as compile-time constants, plus one runtime Version built from
 * the numeric parts; because they are const, the values are copied into any code that reads them
 * at compile time.
 */
using System;

namespace Calbevia.Build.Info_VideoOS.IM.Server.DataMapper {
    internal static class BuildMetadata {
        public const Int32 VersionMajor = 23;
        public const Int32 VersionMinor = 2;
        public const Int32 VersionRevision = 1;
        public const Int32 VersionBuildNumber = 31;
        /// <summary>
        /// Each string repeats its numeric constant above, and nothing links the two, so both must
        /// be edited together.
        /// </summary>
        public const String VersionMajorString = "23";
        public const String VersionMinorString = "2";
        public const String VersionRevisionString = "1";
        public const String VersionBuildNumberString = "31";
        public const String CodeRevision = "$/XPCO/Release/v23.2/23.2.vNext|294385";
        public const String CodeBranch = "23.2.vNext";
        public const String BuildId = "140607741";
        public const String BuildServer = "https://build.example";
        public const String AssemblyVersion = "23.2.0.0";
        public const String AssemblyInformationalVersion = "23.2.31.1 [https://build.example-140607741]";
        public const String AssemblyFileVersion = "23.2.31.1";
        public const String AssemblyCopyright = "Copyright © Northwind Video Ltd. All rights reserved";

        public static readonly Version Version = new Version(VersionMajor, VersionMinor, VersionBuildNumber, VersionRevision);
    }
}
