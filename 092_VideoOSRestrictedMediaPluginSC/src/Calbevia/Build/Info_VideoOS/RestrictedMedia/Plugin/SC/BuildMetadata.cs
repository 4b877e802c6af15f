/*
 * Holds fixed version numbers and build details as constants for the plug-in, with the same
 * version given as a System.Version object, as integers and as strings.
 */
#pragma warning disable CS1591

namespace Calbevia.Build.Info_VideoOS.RestrictedMedia.Plugin.SC
{
    internal static class BuildMetadata
    {
        #region Version details

#pragma warning disable RS0030 // The symbol has been explicitly banned - this makes it easier to use the explicit Version type
        /// <summary>
        /// System.Version takes its arguments as major, minor, build and revision, so 21 is the
        /// build number and 1 is the revision, matching the integer constants below.
        /// </summary>
        public static readonly System.Version Version = new System.Version(23, 2, 21, 1);
#pragma warning restore RS0030

        public const int VersionMajor = 23;
        public const int VersionMinor = 2;
        public const int VersionRevision = 1;
        public const int VersionBuildNumber = 21;

        public const string VersionMajorString = "23";
        public const string VersionMinorString = "2";
        public const string VersionRevisionString = "1";
        public const string VersionBuildNumberString = "21";

        #endregion Version details

        #region Build details

        public const string CodeRevision = @"297016";

        public const string CodeBranch = @"23.2.vNext";

        public const string BuildId = "140545417";

        /// <summary>
        /// The root URL to the build server used for building this product.
        /// </summary>
        public const string BuildServer = @"https://teamcity.example";


        /// <summary>
        /// Only major and minor are kept here, with build and revision set to zero, while the file
        /// version below carries all four parts.
        /// </summary>
        public const string AssemblyVersion = @"23.2.0.0";
        /// <summary>
        /// The file version followed by the build server root and build id in brackets.
        /// </summary>
        public const string AssemblyInformationalVersion = @"23.2.21.1 [https://teamcity.example-140545417]";
        public const string AssemblyFileVersion = @"23.2.21.1";
        public const string AssemblyCopyright = @"Copyright © Contoso Video Ltd. All rights reserved";


        #endregion Build details
    }
}
#pragma warning restore CS1591
