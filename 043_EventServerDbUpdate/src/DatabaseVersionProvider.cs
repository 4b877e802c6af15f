/*
 * Supplies schema versions for the update steps: a starting version of the form major.minor.101,
 * each following version by raising the build number, and the current version read from the
 * database.
 */
using System;
using EventServerDbUpdate.SqlHelpers;

namespace EventServerDbUpdate
{
    public sealed class DatabaseVersionProvider : IDatabaseVersionProvider
    {
        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private readonly string _newVersionValue;
        private readonly string _maxVersionValue;

        public Version MaxTableVersionUpdated => new Version(_maxVersionValue);

        public DatabaseVersionProvider(ISqlExecuteHelper sqlExecuteHelper, int majorVersion, int minorVersion)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _newVersionValue = $"{majorVersion}.{minorVersion}.101";
            _maxVersionValue = $"{majorVersion}.{minorVersion}.199";
        }

        public Version GetNewVersion()
        {
            return new Version(_newVersionValue);
        }

        public Version GetNewVersion(Version version)
        {
            // Example: with provider 23.1, input 23.1.150 gives 23.1.151. Input 23.1.199 gives
            // 23.1.200, which exceeds the ceiling 23.1.199 and throws.
            var newVersion = new Version(version.Major, version.Minor, version.Build + 1);
            if (newVersion > MaxTableVersionUpdated)
            {
                throw new Exception("Error: Version number bigger than maximum version allowed.");
            }

            return newVersion;
        }

        public Version GetCurrentVersion()
        {
            Version result = null;
            // Returns null, without opening a connection, when the Version_Get procedure does not
            // exist.
            if (_sqlExecuteHelper.ProcedureExists("Version_Get"))
            {
                using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
                {
                    result = _sqlExecuteHelper.GetVersion(databaseConnection);
                }
            }

            return result;
        }
    }
}
