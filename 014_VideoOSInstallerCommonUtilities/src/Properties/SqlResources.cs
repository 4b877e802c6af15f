// The SQL of the configuration database's upgrade checks (SqlResources.resx), written from its callers in
// ConfigurationDataComponent: a count of legacy recording servers, and one row (kind changed, device count) per
// hardware GUID that stands more than once.
using System.Globalization;
using System.Resources;

namespace VideoOS.Installer.Common.Utilities.Properties
{
    internal static class SqlResources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("VideoOS.Installer.Common.Utilities.Properties.SqlResources", typeof(SqlResources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static string CheckForLegacyRecordingServers => ResourceManager.GetString("CheckForLegacyRecordingServers", Culture);

        internal static string QueryDuplicateDevicesInfo => ResourceManager.GetString("QueryDuplicateDevicesInfo", Culture);
    }
}
