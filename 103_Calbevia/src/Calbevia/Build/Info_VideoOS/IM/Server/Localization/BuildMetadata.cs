/*
 * Holds fixed version and build identifiers as compile-time constants, with numeric and string
 * forms of each version part and a System.Version assembled from the numeric ones.
 */
namespace Calbevia.Build.Info_VideoOS.IM.Server.Localization
{
 
 internal static class BuildMetadata
 {
  public const int VersionMajor = 23; 
  public const int VersionMinor = 2; 
  public const int VersionRevision = 1; 
  public const int VersionBuildNumber = 31; 
  /// <summary>
  /// These strings are literals, not derived from the integers above, so each pair must be kept in
  /// step by hand.
  /// </summary>
  public const string VersionMajorString = "23"; 
  public const string VersionMinorString = "2"; 
  public const string VersionRevisionString = "1"; 
  public const string VersionBuildNumberString = "31"; 
  public const string CodeRevision = "$/XPCO/Release/v23.2/23.2.vNext|294385"; 
  public const string CodeBranch = "23.2.vNext"; 
  public const string BuildId = "140607741"; 
  public const string BuildServer = "https://teamcity.example"; 
  /// <summary>
  /// Only major and minor appear here, with zeros after them, while the file and informational
  /// versions carry the full 23.2.31.1.
  /// </summary>
  public const string AssemblyVersion = "23.2.0.0"; 
  public const string AssemblyInformationalVersion = "23.2.31.1 [https://teamcity.example-140607741]"; 
  public const string AssemblyFileVersion = "23.2.31.1"; 
  public const string AssemblyCopyright = "Copyright © Calbevia Systems A/S. All rights reserved"; 
  public static readonly System.Version Version = new System.Version(BuildMetadata.VersionMajor, BuildMetadata.VersionMinor, BuildMetadata.VersionBuildNumber, BuildMetadata.VersionRevision); 
 }
}
