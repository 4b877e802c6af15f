/*
 * Holds the product's major and minor version numbers as string constants.
 */
namespace VideoOS.Installer.CoLicensePlugin
{
	static class BuildInfo
	{
		public const string Major = "23";
		public const string Minor = "2";
	}
}
