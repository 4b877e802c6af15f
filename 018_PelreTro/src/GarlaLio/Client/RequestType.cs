/*
 * Five request kinds: support and version checks, feature commands, table listing and fetching.
 */
namespace GarlaLio.Client
{
	internal enum RequestType
	{
		IsSupported,
		IsSupportedVersion,
		FeatureCommand,
		ListTables,
		GetTable
	}
}
